/*
 * Planet token that refreshes displayName from assignedPlanet's name each time it is enabled.
 */
using UnityEngine;

public class PlanetMono : CampaignInteractThing
{
  public Planet assignedPlanet;

  private void OnEnable()
  {
    UpdateName();
  }

  protected override void UpdateName()
  {
    displayName = assignedPlanet.planetName;
  }
}
