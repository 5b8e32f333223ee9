/*
 * Scene-side face of a settlement. It sets the token's display name from assignedSettlement and
 * hands out the settlement through Settlement(). Awake takes the settlement from the
 * SettlementBrain on the same object when none is set. While enabled, it listens for army defeats
 * and clears the guard record; its serialize hook writes nothing.
 */
using UnityEngine;

public class SettlementMono : CampaignInteractThing
{
  public Settlement assignedSettlement;
  public SettlementBrain brain;

  public bool debugLogging = true;

  private void Awake()
  {
    Assign();
  }

  private void OnEnable()
  {
    Common.SerializeMonoBroadcast += RecordSettlementMonoData;
    Common.ArmyDefeatedBroadcast += ArmyDied;
  }

  private void OnDisable()
  {
    Common.SerializeMonoBroadcast -= RecordSettlementMonoData;
    Common.ArmyDefeatedBroadcast -= ArmyDied;
  }

  // Update is called once per frame
  void Update()
  {
    ScanEntry();
  }

  private void Assign()
  {
    if (brain == null)
    {
      brain = gameObject.GetComponent<SettlementBrain>();
    }

    if (assignedSettlement == null)
    {
      // Needs a SettlementBrain on the same object; if the brain has not filled its own settlement
      // yet, this stays null.
      assignedSettlement = brain.assignedSettlement;
    }
  }

  private void RecordSettlementMonoData()
  {

  }

  /// <summary>
  /// Used when a defense army at this settlement is destroyed
  /// </summary>
  /// <param name="passedString"></param>
  private void ArmyDied(string passedString)
  {
    // Same handling as SettlementBrain.ArmyDied. Whichever runs second finds guardArmyName null
    // and makes no change.
    if (passedString == assignedSettlement.guardArmyName)
    {
      Debug.Log("Defense army defeated, removing from settlement: " + passedString);
      assignedSettlement.guardArmyName = null;
      assignedSettlement.hasGuardArmy = false;
    }
  }

  protected override void UpdateName()
  {
    displayName = assignedSettlement.settlementName;
  }

  public Settlement Settlement()
  {
    return assignedSettlement;
  }
}
