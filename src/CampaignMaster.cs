/*
 * Builds a new campaign and holds its top-level state: the active solar system and planet, the
 * faction table, the player's character, faction and party, diplomacy, and active fights.
 * CampaignGenesis runs the steps in order: generate the system, pick a random active planet, build
 * index data, place settlements, then create the player. Settlement and player setup look factions
 * up by name under "Great Faction", the table that BuildDynamicFactions fills. They reach campaign
 * data through Master.staticMaster.campaignMaster, so this instance is expected to be the one
 * registered there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//---------------------------------------------------------
//CAMPAIGN MASTER
//Assembles/mainloops/holds essential data for the campaign
//---------------------------------------------------------

[Serializable]
public class CampaignMaster
{
    //---------------------------------------------------------
    //GENESIS
    //Launch campaign rosters, lists, initial events
    //---------------------------------------------------------
    public void CampaignGenesis()
    {
        activeSystem = BoardControl.SystemGenesis();
        // The active planet must be chosen before PlayerGenesis, which uses it for the party's
        // host planet and for the spawn offset.
        activePlanet = activeSystem.planetsList.RandomThing();
        Indexes.BuildMoreStuff();
        SettlementGenesis();
        PlayerGenesis();
    }
    
    //---------------------------------------------------------
    //PLAYER CHARACTER INITIALIZATION
    //Set up the player character and party
    //---------------------------------------------------------
    void PlayerGenesis()
    {
        // Lookups go through the registered master, while the fields below are set on this
        // instance. The two are the same object only when this master is the registered one.
        var master = Master.staticMaster.campaignMaster;
        playerFaction = master.factionsDict["Great Faction"];
        // Throws KeyNotFoundException if the faction table lacks "Great Faction" or its "Player"
        // subfaction.
        playerSubfaction = master.factionsDict["Great Faction"].subfactions["Player"];
        playerCharacter.name = "debugcharactername";
        playerParty.partyLeader = playerCharacter;
        playerParty.partyName = "Your Party";
        playerParty.factionRef = playerSubfaction.subfactionTrueName;
        // SetSpawnPoint reads the registered master's active system and planet, so both must
        // already be set.
        playerParty.location = SetSpawnPoint();
        playerParty.hostPlanet = master.activePlanet.planetName;
        playerParty.purpose = CampaignParty.PartyArchetype.player;
        playerParty.onPlanet = CampaignParty.Planetside.planet;
        // SquadGenesis must run after partyLeader is assigned, because the squad takes its leader
        // from the party.
        SquadGenesis();
        // The party name is the key here; New Game runs this on a new CampaignMaster, so the key
        // is free.
        master.playerSubfaction.armies.Add(playerParty.partyName, playerParty);
    }
    
    void SquadGenesis()
    {
        // The player character and the squad's first position share this one Loadout object, so
        // changing gear through either changes both.
        var loadout = new Loadout();
        loadout.loadoutName = "Player Loadout";
        // Cloning the armor gives the player its own durability array. Weapons go through their
        // own Clone, while support gear entries are added as the index objects themselves.
        loadout.equippedArmor = Indexes.armors["Heavy Assault Suit"].Clone();
        loadout.primaryWeapon = Indexes.weapons["Assault Rifle"].Clone();
        loadout.secondaryWeapon = Indexes.weapons["Pistol"].Clone();
        loadout.supportEquip.Add(Indexes.auxSupportGear["Comms Pack"]);
        loadout.supportEquip.Add(Indexes.auxSupportGear["Extended Ammunition Reserves"]);
        loadout.supportEquip.Add(Indexes.auxSupportGear["Empty Auxilliary Slot"]);
        playerCharacter.combatGear = loadout;
        var squad = new Squad();
        squad.leader = playerParty.partyLeader;
        squad.squadName = "Your Squad";
        squad.primaryObjective = Squad.StandardObjective.Player;
        // The first position is named after the leader and gets the player's loadout.
        squad.positions.Add(new SquadPosition());
        squad.positions[0].positionName = squad.leader.name;
        squad.positions[0].trooperLoadout = loadout;
        Master.staticMaster.campaignMaster.playerParty.squadsList.squads.Add(squad);
    }

    void SettlementGenesis()
    {
        Debug.Log("Setting up settlements...");
        // Copies the subfactions into a list so they can be walked by index; the order follows the
        // dictionary's enumeration.
        var subfactionsList = new List<Subfaction>(Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions.Values);
        for (short a = 0; a < subfactionsList.Count; a++)
        {
            Debug.Log("Building settlements for faction " + subfactionsList[a].subfactionTrueName);
            List<Planet> planetsIn = new List<Planet>(Master.staticMaster.campaignMaster.activeSystem.planetsList.Values);
            for (short b = 0; b < Master.staticMaster.campaignMaster.activeSystem.planetsList.Count; b++)
            {
                var activePlanet_WhereToPut_City = planetsIn[b];
                Debug.Log("Putting settlements on the planet " + planetsIn[b].planetName);
                // Roll's upper bound is exclusive, so with settlementMin 1 and settlementMax 3
                // each subfaction gets 1 or 2 attempts per planet.
                var numberOfCities = Common.Roll(settlementMin, settlementMax);
                Debug.Log(string.Format("Building {0} settlements", numberOfCities));
                for (short c = 0; c < numberOfCities; c++)
                {
                    Debug.Log(string.Format("Building settlement {0} of {1}", c, numberOfCities));

                    // Volcanic planets and the player subfaction get no settlements. The roll
                    // still happens, so those attempts are simply spent.
                    if (activePlanet_WhereToPut_City.archetype != Planet.PlanetArchetype.volcanic && subfactionsList[a].isPlayerSub == false)
                    {
                        // Create the city in the list
                        Settlement newSettlement = new Settlement();

                        // Get the town owned by the corresponding subfaction
                        Subfaction cityOwningSubfaction = subfactionsList[a];
                        newSettlement.ownerRef = cityOwningSubfaction.subfactionTrueName;
                        newSettlement.guardArmyName = "";
                        newSettlement.settlementName = NameGenerator.GetName(NameGenerator.NameType.settlement);

                        // Each axis is rolled from 5 to 19.
                        newSettlement.location = new Address(Common.Roll(5, 20), Common.Roll(5, 20));
                        newSettlement.homePlanet = activePlanet_WhereToPut_City.planetName;

                        activePlanet_WhereToPut_City.settlements.Add(newSettlement);
                        // The planet's list and the owner's dictionary share the same Settlement
                        // object. Dictionary.Add throws if the generated name already exists for
                        // that subfaction.
                        cityOwningSubfaction.ownedSettlements.Add(newSettlement.settlementName, newSettlement);

                        Debug.Log("Created the town " + newSettlement.settlementName);
                    }
                }
            }
        }
        Debug.Log("Finished with settlement creation");
    }

    //---------------------------------------------------------
    //NAME QUERIES
    //Report system and planet we're interacting with
    //---------------------------------------------------------
    public string GetPlanetName() { return activePlanet.planetName; }
    public string GetSystemName() { return activeSystem.systemName; }

    //--------------------------------------------------------
    //SET SPAWN POINT
    //Sets the spawn point for the player token itself
    //--------------------------------------------------------
    public static Address SetSpawnPoint()
    {
        // Starts at the centre of one region, then shifts x by one region width for each position
        // of the active planet, plus one. With a region size of 20 and the active planet second in
        // the list, x becomes 10 + 2 × 20 = 50 and y stays 10. If the planet is not in the list,
        // IndexOf gives -1 and the offset is zero.
        Address outgoingSpawn = new Address(BoardControl.regionSize / 2, BoardControl.regionSize / 2);
        float axisModifier = (new List<Planet>(Master.staticMaster.campaignMaster.activeSystem.planetsList.Values).IndexOf(Master.staticMaster.campaignMaster.activePlanet) + 1) * BoardControl.regionSize;
        outgoingSpawn.x += axisModifier;
        return outgoingSpawn;
    }
    
    void BuildDynamicFactions()
    {
        Debug.Log("Setting up factions and subfactions...");
        Common.RollTen();
        Faction player = new Faction();
        player.factionTrueName = "Great Faction";
        Subfaction playerSub = new Subfaction();
        playerSub.subfactionTrueName = "Player";
        // isPlayerSub is the flag SettlementGenesis checks to leave this subfaction without
        // settlements.
        playerSub.isPlayerSub = true;
        player.subfactions.Add(playerSub.subfactionTrueName, playerSub);
        Subfaction medicSubfaction = new Subfaction();
        medicSubfaction.subfactionTrueName = "Medics";
        player.subfactions.Add(medicSubfaction.subfactionTrueName, medicSubfaction);
        Subfaction banditSubfaction = new Subfaction();
        banditSubfaction.subfactionTrueName = "Pirates";
        banditSubfaction.isCrazyPirate = true;
        player.subfactions.Add(banditSubfaction.subfactionTrueName, banditSubfaction);
        Subfaction minerSubfaction = new Subfaction();
        minerSubfaction.subfactionTrueName = "Miners";
        player.subfactions.Add(minerSubfaction.subfactionTrueName, minerSubfaction);
        Subfaction nerdSubfaction = new Subfaction();
        nerdSubfaction.subfactionTrueName = "Factory Guys";
        player.subfactions.Add(nerdSubfaction.subfactionTrueName, nerdSubfaction);
        // Dictionary.Add throws if "Great Faction" is already present, so this can only run once
        // per faction table.
        Master.staticMaster.campaignMaster.factionsDict.Add(player.factionTrueName, player);
        Debug.Log("Finished with faction creation");
    }
    
    //---------------------------------------------------------
    //Class and field instantiation
    //---------------------------------------------------------
    //-ESSENTIAL INFO -----------------------------------------
    //Stuff detailed above
    public NamedCharacter playerCharacter = new NamedCharacter();
    public Faction playerFaction = new Faction();
    public Subfaction playerSubfaction = new Subfaction();
    public CampaignParty playerParty = new CampaignParty();
    public SolarSystem activeSystem = new SolarSystem();
    public Planet activePlanet = new Planet();
    public Dictionary<string, Faction> factionsDict = new Dictionary<string, Faction>();
    public Diplomacy diplomacy = new Diplomacy();
    public List<Encounter> activeFights = new List<Encounter>();
    /// <summary>
    /// These are the bounds for Common.Roll in SettlementGenesis, where the maximum is exclusive.
    /// </summary>
    short settlementMin = 1;
    short settlementMax = 3;
}
