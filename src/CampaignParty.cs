/*
 * Serializable map army holding its purpose, faction, host planet, board address, leader and
 * roster of squads. DefenseArmyGenesis builds an escort party for a settlement object and
 * registers it with the owning subfaction. InstantiateSelf spawns the board token and links it
 * back to the party through PartyMono. A token is visible only when the party's host planet is the
 * campaign's active planet, and Die hands removal to the subfaction named in factionRef.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//---------------------------------------------------------
//CAMPAIGNARMY
//---------------------------------------------------------

[Serializable]
public class CampaignParty
{
    // Variables
    public PartyArchetype purpose;
    public Planetside onPlanet = Planetside.planet;
    /// <summary>
    /// For defense armies, this holds the name of the settlement being guarded.
    /// </summary>
    public string targetRef;
    public Address location;
    public string hostPlanet;
    public string partyName;
    /// <summary>
    /// Subfaction name inside "Great Faction"; Die uses it to find the roster to leave.
    /// </summary>
    public string factionRef;
    public NamedCharacter partyLeader;
    public Roster squadsList = new Roster();
    /// <summary>
    /// Set to a roll of 1 to 4 each time a non-player token is spawned, since Roll excludes the
    /// upper bound.
    /// </summary>
    public short debugTroopCount;

    public enum PartyArchetype { trade, reinforcement, wounded, attack, escort, pillage, player }
    public enum Planetside { space, planet }

    //---------------------------------------------------------
    //NAME PARTY
    //---------------------------------------------------------
    public void NameParty()
    {
        // A leader is needed only when no name is set, since the default name is built from the
        // leader's name.
        if (partyName == null | partyName == "")
        {
            partyName = partyLeader.name + "'s Party";
        }
    }

    //--------------------------------------------------------
    //CREATE DEFENSE ARMY
    //---------------------------------------------------------
    public static CampaignParty DefenseArmyGenesis(GameObject sponsor)
    {
        var outgoingArmy = new CampaignParty();
        outgoingArmy.purpose = PartyArchetype.escort;
        // A sponsor without SettlementMono gets back a party with only its purpose set, and that
        // party is not registered anywhere.
        if (sponsor.GetComponent<SettlementMono>() != null)
        {
            Settlement sponsorSettlement = sponsor.GetComponent<SettlementMono>().assignedSettlement;
            Subfaction ownerFaction = Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[sponsorSettlement.ownerRef];
            outgoingArmy.partyName = sponsorSettlement.settlementName + " Defense Force";
            outgoingArmy.factionRef = ownerFaction.subfactionTrueName;
            // If the owner refuses the army, the returned party has a name and faction but no
            // target, planet, location or squads, and it stays unregistered.
            if (ownerFaction.MayAddArmy(outgoingArmy))
            {
                outgoingArmy.targetRef = sponsorSettlement.settlementName;
                outgoingArmy.hostPlanet = sponsorSettlement.homePlanet;
                outgoingArmy.location = BoardControl.AddressFromVector(sponsor);
                outgoingArmy.squadsList = new Roster();
                // A copy of the template, so parties given the same template do not share one Squad.
                outgoingArmy.squadsList.squads.Add(Indexes.squadTemplates.RandomThing().Clone());
                ownerFaction.TryAddArmy(outgoingArmy);
            }
        }
        return outgoingArmy;
    }

    //---------------------------------------------------------
    //INSTANTIATE OBJECT
    //---------------------------------------------------------
    public GameObject InstantiateSelf()
    {
        var outgoingObject = UnityEngine.Object.Instantiate(BoardControl.staticBoardControl.blankArmy);
        var controlObject = outgoingObject.GetComponent<PartyMono>();
        var rendering = outgoingObject.GetComponent<SpriteRenderer>();
        controlObject.campaignParty = this;
        Vector3 tokenPosition = BoardControl.VectorFromAddress(location);
        tokenPosition.z = Common.tokenRenderingLayer;
        outgoingObject.transform.position = tokenPosition;
        outgoingObject.name = partyName;
        debugTroopCount = Common.Roll(1, 5);
        // Parties on other planets still get a token, but with the sprite renderer turned off.
        if (Master.staticMaster.campaignMaster.activePlanet.planetName == hostPlanet)
        {
            rendering.enabled = true;
        }
        else
        {
            rendering.enabled = false;
        }
        return outgoingObject;
    }

    public GameObject InstantiateSelf(bool isPlayer)
    {
        GameObject outgoingObject;
        if (isPlayer)
        {
            outgoingObject = UnityEngine.Object.Instantiate(Master.staticMaster.playerTokenPrefab);
            // The player token is bound to the campaign master's playerParty, not to this object,
            // yet its position still comes from this party's location.
            outgoingObject.GetComponent<PartyMono>().campaignParty = Master.staticMaster.campaignMaster.playerParty;
            outgoingObject.name = "PlayerPlanetObject";
            Master.staticMaster.playerTokenTrue = outgoingObject;
        }
        else
        {
            outgoingObject = UnityEngine.Object.Instantiate(BoardControl.staticBoardControl.blankArmy);
            outgoingObject.GetComponent<PartyMono>().campaignParty = this;
            outgoingObject.name = partyName;
            debugTroopCount = Common.Roll(1, 5);
            var rendering = outgoingObject.GetComponent<SpriteRenderer>();
            if (Master.staticMaster.campaignMaster.activePlanet.planetName == hostPlanet)
            {
                rendering.enabled = true;
            }
            else
            {
                rendering.enabled = false;
            }
        }
        // This local shadows the location field, which is why the field is read through this.
        Vector3 location = BoardControl.VectorFromAddress(this.location);
        location.z = Common.tokenRenderingLayer;
        outgoingObject.transform.position = location;
        if (isPlayer)
        {
            outgoingObject.SetActive(true);
        }           
        return outgoingObject;
    }

    void AddToArmyRoster(string subfactionName)
    {
        var included = Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[subfactionName];
        // Dictionary.Add throws on a repeated partyName in either the subfaction's army table or
        // the host planet's.
        included.armies.Add(partyName, this);
        Master.staticMaster.campaignMaster.activeSystem.planetsList[hostPlanet].armies.Add(partyName, this);
        Debug.Log("Added map party to armies list: " + subfactionName + ", " + partyName);
    }

    //---------------------------------------------------------
    //DIE
    //Destroys the campaign party
    //---------------------------------------------------------
    public void Die()
    {
        Debug.Log("Die function called, referring to subfaction function...");
        Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[factionRef].TryRemoveArmy(this);
    }
}
