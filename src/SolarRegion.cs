//Groups of solar systems with a common name, tend around a stellar entity
using System.Collections.Generic;

/// <summary>
/// A group of solar systems that share one name.
/// </summary>
[System.Serializable]
public class SolarRegion
{
  public string systemName;
  public List<SolarSystem> systems = new List<SolarSystem>();

}
