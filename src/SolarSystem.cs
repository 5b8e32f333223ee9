/*
 * A named system holding its planets in a string-keyed dictionary.
 */
using System.Collections.Generic;

[System.Serializable]
public class SolarSystem
{
  public string systemName = "";
  public Dictionary<string, Planet> planetsList = new Dictionary<string, Planet>();
}
