/*
 * Campaign data for one planet. Initialize rolls an archetype, then CalcEnvironment sets the
 * atmosphere and habitable flags, and WriteDesc picks the matching text, so both depend on the
 * roll happening first. The copy constructor and Clone each copy only the name and a CloneList of
 * tileMap, leaving every other field at its default.
 */
using System.Collections.Generic;

[System.Serializable]
public class Planet
{
  public enum PlanetArchetype
  {
    garden,
    barrenRock,
    toxic,
    radioactive,
    volcanic,
  }

  public PlanetArchetype archetype;
  public string planetName;
  public string description;
  public Address planetLoc;
  public float planetSize;
  public bool atmosphere;
  public bool habitable;
  public List<WorldTile> tileMap = new List<WorldTile>();
  public List<Settlement> settlements = new List<Settlement>();
  /// <summary>
  /// Keyed by party name, like Subfaction.armies.
  /// </summary>
  public Dictionary<string,CampaignParty> armies = new Dictionary<string, CampaignParty>();
  /// <summary>
  /// Only garden is habitable. Radioactive worlds get an atmosphere on a coin flip.
  /// </summary>
  private void CalcEnvironment()
  {
    switch (archetype)
    {
      case PlanetArchetype.garden:
        atmosphere = true;
        habitable = true;
        break;
      case PlanetArchetype.barrenRock:
        atmosphere = false;
        habitable = false;
        break;
      case PlanetArchetype.toxic:
      case PlanetArchetype.volcanic:
        atmosphere = true;
        habitable = false;
        break;
      case PlanetArchetype.radioactive:
        atmosphere = Common.CoinFlip();
        habitable = false;
        break;
      // Reached only by values outside the five named archetypes.
      default:
        atmosphere = true;
        habitable = false;
        break;

    }
  }

  /// <summary>
  /// Uses structured tables to write random in-world descriptions for display in campaign scene rendering
  /// </summary>
  private void WriteDesc()
  {
    switch (archetype)
    {
      case PlanetArchetype.garden:
        description = "This planet has life comparable to Terra of old legends, and suitable for human habitaiton.";
        break;
      case PlanetArchetype.barrenRock:
        description = "A rocky planet without an atmosphere. Pretty in its own way.";
        break;
      case PlanetArchetype.toxic:
        description = "Truly alien life is able to thrive here, despite being noxious to life forms from outside this planet.";
        break;
      case PlanetArchetype.radioactive:
        description = "This is a harsh, irradiated wasteland. Nothing can live here for long.";
        break;
      case PlanetArchetype.volcanic:
        description = "With lakes of lava and air of gasseous metals, nothing can live on this flaming rock of a planet.";
        break;
      default:
        description = "Without an atmosphere, this planet is just a barren rock and just as forgettable";
        break;
    }
  }

  /// <summary>
  /// Roll(0, 5) gives 0 to 4, which covers the five archetypes. The environment flags and
  /// description both follow from the rolled archetype.
  /// </summary>
  public void Initialize()
  {
    archetype = (PlanetArchetype)Common.Roll(0, 5);
    // Both calls read archetype, so they must follow the roll.
    CalcEnvironment();
    WriteDesc();
  }

  public Planet() { }

  /// <summary>
  /// Clone
  /// </summary>
  public Planet(Planet planetIn)
  {
    planetName = planetIn.planetName;
    tileMap = planetIn.tileMap.CloneList();
  }
  public Planet Clone()
  {
    // Gives the same result as the copy constructor: a name and a cloned tile list, nothing else.
    Planet newPlanet = new Planet();
    newPlanet.planetName = planetName;
    newPlanet.tileMap = tileMap.CloneList();
    return newPlanet;
  }

}
