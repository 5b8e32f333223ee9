/*
 * Settlement campaign data and its facility records. Facilities are keyed by type, so a settlement
 * holds at most one of each, and GetBuilding returns null for a type it lacks. totalPopulationCap
 * starts at 11, which SettlementBrain draws down by 10 when it raises a guard army.
 */
using System.Collections.Generic;
using static Master;

[System.Serializable]
public class Settlement
{
  public string settlementName;
  public string homePlanet;
  /// <summary>
  /// This is the key for the faction treasureBox and taxDict
  /// </summary>
  public string ownerRef;
  public string guardArmyName;
  public Address location;

  public short totalManpowerDemand;
  public bool hasGuardArmy;

  public Facility GetBuilding(Facility.FacilityType building)
  {
    Facility test = null;
    // TryGetValue leaves test null on a miss, which becomes the return value.
    facilities.TryGetValue(building, out test);
    return test;
  }

  public Dictionary<Facility.FacilityType, Facility> facilities = new Dictionary<Facility.FacilityType, Facility>();
  public short totalPopulationCap = 11;
}

[System.Serializable]
public class Facility
{
  public FacilityType facilityType;
  public string facilityName;
  public string description;
  public short starRating;
  public float baseProduction; //Supplies, Material depending if farming or mining
  public float totalProduction;

  public enum FacilityType
  {
    extractor,
    refinery,
    factory,
    warehouse,
    market,
    housing,
    hospital,
    fun,
    security,
    fortification,
    landingPad,
    spaceport,
  }
}
