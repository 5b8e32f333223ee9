/*
 * Starts combat when a party on the map touches another. On a 2D trigger entry it looks up both
 * sides' subfactions, and a bump counts as hostile if either is marked isCrazyPirate. If the other
 * object is also the player token, both are mustered into the player's encounter, which is named,
 * recorded and followed by loading the combat scene. DisableCollider switches this object's
 * Collider off for two seconds, and Update turns it back on.
 */
using UnityEngine;

public class MapBumpScript : MonoBehaviour
{
    Collider colliderToDisable;

    bool isColliderDisabled;
    public bool active;
    float disableDuration = 2.0f;
    float reenableTime;

    public string collisionString;

    void Start()
    {
        colliderToDisable = GetComponent<Collider>();
    }
    void Update()
    {
        if (isColliderDisabled && (Time.time >= reenableTime))
        {
            colliderToDisable.enabled = true;
            isColliderDisabled = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        active = true;
        collisionString = collision.gameObject.name;
        Debug.Log("Parties bumped");

        if (CalculateHostile(collision.gameObject))
        {
            Debug.Log("Collision on MonoControl: " + gameObject.name);

            if (collision.gameObject.gameObject.name == "PlayerPlanetObject")
            {
                // This party is mustered first, then the player token.
                SceneControl.playerEncounter.Muster(gameObject);
                SceneControl.playerEncounter.Muster(Master.staticMaster.playerTokenTrue);
                SceneControl.playerEncounter.SetName();
                Debug.Log("Conflict is hostile. Conflict: " + SceneControl.playerEncounter.encounterName);
                Encounter.RecordEncounter(SceneControl.playerEncounter);
                SceneControl.PrepareEnterCombat("CombatScene");
            }
        }
        else
        {
            Debug.Log("Parties not hostile to one another");
        }
    }

    bool CalculateHostile(GameObject bumpedObject)
    {
        bool bumpedIsPlayerChild = false;

        // A bump can come from a child collider of the player token, so the party data is then
        // read from the parent.
        if (bumpedObject.gameObject.transform.parent != null && bumpedObject.gameObject.transform.parent.name == "PlayerPlanetObject")
        {
            bumpedIsPlayerChild = true;
        }

        string bumpedFactionRef;
        if (bumpedIsPlayerChild)
        {
            bumpedFactionRef = bumpedObject.gameObject.transform.parent.GetComponent<PartyMono>().campaignParty.factionRef;
        }
        else
        {
            bumpedFactionRef = bumpedObject.gameObject.GetComponent<PartyMono>().campaignParty.factionRef;
        }

        // Both factionRefs must be keys under the Great Faction entry, or the dictionary lookup
        // throws.
        Subfaction bumpedFaction = Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[bumpedFactionRef];
        Subfaction hostFaction = Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[gameObject.GetComponent<PartyMono>().campaignParty.factionRef];

        Debug.Log("Bumped faction: " + bumpedFaction.subfactionTrueName);
        Debug.Log("Host faction: " + hostFaction.subfactionTrueName);

        return bumpedFaction.isCrazyPirate || hostFaction.isCrazyPirate;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        active = false;
    }

    public void DisableCollider()
    {
        colliderToDisable.enabled = false;
        isColliderDisabled = true;
        // Example: disabled at time 10, the collider returns on the first frame at or after 12.
        reenableTime = Time.time + disableDuration;
    }
}
