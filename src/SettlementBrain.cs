/*
 * Runs a settlement's army logic. Awake fills missing references from the SettlementMono on the
 * same object. Each frame, CalcSpawnPatrol keeps a guard army: it finds a saved one again by name,
 * or raises a new one when none is expected and the population cap allows it. While enabled, it
 * records the guard's object name on serialize and clears the guard record when that army is
 * defeated. On the debug spawn broadcast, a Pirates-owned settlement launches a raider party.
 */
using UnityEngine;
using static Master;

public class SettlementBrain : MonoBehaviour
{
  public Settlement assignedSettlement;
  public SettlementMono settlementMono;
  public GameObject guardParty;

  private void Awake()
  {
    Assign();
  }

  private void OnEnable()
  {
    Common.SerializeMonoBroadcast += RecordSettlementBrainData;
    Common.ArmyDefeatedBroadcast += ArmyDied;
    Common.debugTimedSpawnBroadcast += CalcSpawnRaider;
  }

  private void OnDisable()
  {
    Common.SerializeMonoBroadcast -= RecordSettlementBrainData;
    Common.ArmyDefeatedBroadcast -= ArmyDied;
    Common.debugTimedSpawnBroadcast -= CalcSpawnRaider;
  }

  void Update()
  {
    CalcSpawnPatrol();
  }

  private void CalcSpawnRaider()
  {
    CampaignParty RaiderArmyGenesis(GameObject sponsor)
    {
      CampaignParty raidingParty = new CampaignParty();

      raidingParty.purpose = CampaignParty.PartyArchetype.pillage; //just hardcode non-null flag so far
      if (sponsor.GetComponent<SettlementMono>() != null)
      {
        Settlement settlement = sponsor.GetComponent<SettlementMono>().assignedSettlement;
        // The owner subfaction is always looked up under "Great Faction".
        Subfaction fact = staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions[settlement.ownerRef];
        // The name takes the timer counter's number, raised past names the faction already holds
        // (a later start begins the counter at 0 again beside saved raiders).
        int raiderNumber = DebugCampaignTimer.counter;
        // Walks upward to the first free name. With counter 3 and "X Raiders 3" already held, the
        // party becomes "X Raiders 4".
        do
        {
          raidingParty.partyName = $"{settlement.settlementName} Raiders {raiderNumber++}";
        } while (!fact.MayAddArmy(raidingParty));
        raidingParty.factionRef = fact.subfactionTrueName;

        // The loop above has just left a free name, so this check passes here.
        if (fact.MayAddArmy(raidingParty))
        {
          raidingParty.targetRef = staticMaster.campaignMaster.playerParty.partyName;
          raidingParty.hostPlanet = settlement.homePlanet;
          raidingParty.location = BoardControl.AddressFromVector(sponsor);

          raidingParty.squadsList = new Roster();
          // Clones a template so each raider party has its own troop counts and positions.
          raidingParty.squadsList.squads.Add(Indexes.squadTemplates.RandomThing().Clone());

          fact.TryAddArmy(raidingParty);
        }

      }

      // Without a SettlementMono on the sponsor, the party comes back with only its purpose set.
      return raidingParty;
    }

    if (assignedSettlement.ownerRef == "Pirates")
    {
      RaiderArmyGenesis(gameObject).InstantiateSelf(false);
    }
  }

  private void Assign()
  {
    if (settlementMono == null)
    {
      settlementMono = gameObject.GetComponent<SettlementMono>();
    }

    if (assignedSettlement == null)
    {
      // SettlementMono.Assign takes the settlement from this component, so one of the two must
      // already have it set.
      assignedSettlement = gameObject.GetComponent<SettlementMono>().assignedSettlement;
    }
  }

  private void RecordSettlementBrainData()
  {
    if (guardParty != null)
    {
      // Saves the object name, which CalcSpawnPatrol later passes to GameObject.Find to locate the
      // guard again.
      assignedSettlement.guardArmyName = guardParty.name;
    }
  }

  private void CalcSpawnPatrol()
  {
    bool needsArmy = false;
    bool expectsArmy = assignedSettlement.hasGuardArmy;

    if (guardParty == null)
    {
      needsArmy = false;
    }
    else
    {
      needsArmy = true;
    }

    if (!needsArmy && expectsArmy)
    {
      Debug.Log("Thinking. Serialized army exists, game object does not");
      Debug.Log("Seeking existing army: " + assignedSettlement.guardArmyName);
      // GameObject.Find returns null when no active object has that name. Then the next frame
      // searches again, until the army is found or ArmyDied clears hasGuardArmy.
      guardParty = GameObject.Find(assignedSettlement.guardArmyName);
      needsArmy = true;
    }

    // Raising a guard costs 10 cap. A settlement starting at 11 drops to 1 after its first guard,
    // so once that guard dies no replacement is raised.
    if (!needsArmy && !expectsArmy && assignedSettlement.totalPopulationCap >= 10)
    {
      CampaignParty gParty = CampaignParty.DefenseArmyGenesis(gameObject);
      assignedSettlement.guardArmyName = gParty.partyName;
      assignedSettlement.hasGuardArmy = true;
      guardParty = gParty.InstantiateSelf(false);

      assignedSettlement.totalPopulationCap -= 10;
      Debug.Log($"GuardArmy: {assignedSettlement.hasGuardArmy}");
      needsArmy = true;
      expectsArmy = true;

    }
  }

  /// <summary>
  /// Used when a defense army at this settlement is destroyed
  /// </summary>
  /// <param name="passedString"></param>
  private void ArmyDied(string passedString)
  {
    // Matches by name. SettlementMono clears the same fields on the same event, and the second
    // call sees a null name and does nothing.
    if (passedString == assignedSettlement.guardArmyName)
    {
      Debug.Log("Defense army defeated, removing from settlement: " + passedString);
      assignedSettlement.guardArmyName = null;
      assignedSettlement.hasGuardArmy = false;
    }
  }
}
