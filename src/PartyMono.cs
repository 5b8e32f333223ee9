/*
 * Scene token for a campaign party. While it is enabled, it listens to
 * Common.SerializeMonoBroadcast and writes its world position back into campaignParty.location as
 * a board address. Relocate does the reverse and places the token at that address.
 */
using UnityEngine;


public class PartyMono : CampaignInteractThing
{
  public CampaignParty campaignParty;
  public MapPartyBrain brain;

  private void OnEnable()
  {
    Common.SerializeMonoBroadcast += PushToSerialize;

  }

  private void OnDisable()
  {
    Common.SerializeMonoBroadcast -= PushToSerialize;
  }

  protected override void UpdateName()
  {
    displayName = campaignParty.partyName;
  }

  private void Relocate()
  {
    Vector3 moveVec = BoardControl.VectorFromAddress(campaignParty.location);
    // Overrides depth so the token always sits on the token rendering layer.
    moveVec.z = Common.tokenRenderingLayer;
    gameObject.transform.position = moveVec;
  }

  private void PushToSerialize()
  {
    Debug.Log("PartyMono serializing location for " + campaignParty.partyName);
    campaignParty.location = BoardControl.AddressFromVector(gameObject.transform.position);
  }
}
