/*
 * Hands out random names from static pools that last for the whole process. System and settlement
 * names come from free lists that SetNameLists refills from the fixed index lists, and each drawn
 * name is removed through UpdateList so it is not drawn again until the next reset. When a free
 * list is empty, it is first topped up with variants: a base name plus a rolled number, or the
 * base name with "New " in front. Personal names pair a coin-flipped first name with a last name
 * and are never tracked. If GetName runs before SetNameLists, the first system and settlement
 * names come from those variants.
 */
using System.Collections.Generic;
using UnityEngine;
using static Master;

public static class NameGenerator
{
  /// <summary>
  /// Generates different kinds of names, by category
  /// </summary>
  public static string GetName(NameType nameType)
  {
    string result = "";

    if (nameType == NameType.system)
    {
      if (freeSystemsNames.Count >= 1)
      {
        result = freeSystemsNames.RandomThing();
      }
      else
      {
        // A refill adds one numbered name per base name, so 38 new entries, before drawing.
        GenerateMorePlanetNames();
        result = freeSystemsNames.RandomThing();
      }
      // List.Remove takes out only the first matching entry, so a name present twice can still be
      // drawn once more.
      UpdateList(result, NameType.system);
    }
    else if (nameType == NameType.settlement)
    {
      if (freeSettlementNames.Count >= 1)
      {
        result = freeSettlementNames.RandomThing();
      }
      else
      {
        // Every refill adds the same 20 "New ..." strings, so after a second refill the same
        // settlement name can be handed out twice.
        GenerateMoreSettlementNames();
        result = freeSettlementNames.RandomThing();
      }
      UpdateList(result, NameType.settlement);
    }
    else
    {
      // Personal names are not removed after use, so duplicates are possible.
      if (Common.CoinFlip()) result = personalFemNames.RandomThing();
      else result = personalMascNames.RandomThing();
      // The result is a first and last name joined by a space, for example "Mira Vance".
      result += " " + personalLastNames.RandomThing();
    }

    return result;
  }

  /// <summary>
  /// Should only be called explicitly at main menu / game creation time
  /// </summary>
  public static void SetNameLists()
  {
    // Every Master.Awake calls this, so the pools start over rather than gaining a second copy of
    // each name, which could be drawn twice.
    freeSystemsNames.Clear();
    freeSettlementNames.Clear();
    foreach (string name in systemNamesIndex)
    {
      freeSystemsNames.Add(name);
    }

    foreach (string name in settlementNamesIndex)
    {
      freeSettlementNames.Add(name);
    }
  }

  /// <summary>
  /// Combine base elements of the naming convention with a random number.
  /// For example Sol 555
  /// Called when there are no free names left
  /// </summary>
  static private void GenerateMorePlanetNames()
  {
    short pair = 0;
    // Each base name gets one variant with its own roll, for example "Helios 42"; two equal rolls
    // for one base give duplicate entries.
    for (ushort index = 0; index < systemNamesIndex.Count; index++)
    {
      pair = Common.Roll(0, 999);
      freeSystemsNames.Add($"{systemNamesIndex[index]} {pair.ToString()}");
    }
  }

  /// <summary>
  /// Generic name with "New" prepended
  /// </summary>
  static private void GenerateMoreSettlementNames()
  {
    foreach (string fortressName in settlementNamesIndex)
    {
      string name = "New " + fortressName;
      freeSettlementNames.Add(name);
    }
  }

  /// <summary>
  /// Personal names fall through the switch and are left alone.
  /// </summary>
  static private void UpdateList(string scratchedName, NameType nameType)
  {
    switch (nameType)
    {
      case NameType.system:
        freeSystemsNames.Remove(scratchedName);
        break;
      case NameType.settlement:
        freeSettlementNames.Remove(scratchedName);
        break;
    }
  }

  /// <summary>
  /// Returns the letter at position number, so greek 2 gives "Gamma". Greek holds 24 entries and
  /// Hebrew 22, so greek 24 gives an empty string. "Prime" comes only from a LetterType value other
  /// than the two named ones.
  /// </summary>
  public static string GetLetterModifier(ushort number, LetterType letter)
  {
    string result = "";

    switch (letter)
    {
      case LetterType.greek:
        if (number < greekLetters.Count)
        {
          result = greekLetters[number];
        }
        break;
      case LetterType.hebrew:
        if (number < hebrewLetters.Count)
        {
          result = hebrewLetters[number];

        }
        break;
      default:
        result = "Prime";
        break;
    }

    return result;
  }

  public enum NameType
  {
    system,
    personal,
    settlement,
  }

  public enum LetterType
  {
    greek,
    hebrew,
  }

  /// <summary>
  /// Base names, read only. SetNameLists copies them into the free pool, and
  /// GenerateMorePlanetNames adds numbers to them.
  /// </summary>
  static readonly List<string> systemNamesIndex = new List<string>
  {
    "Arcadia", "Helios", "Xerion", "Zenithara",
    "Nebulon", "Aeloria", "Pyxis", "Hyperion",
    "Astralara", "Elysium", "Zephyrion", "Celestria",
    "Aetherius", "Thalassia", "Ignis", "Valyria",
    "Seraphis", "Nocturna", "Luminara", "Cygnus",

      // Famous Scientists
      "Kepler", "Galilei", "Newton", "Einstein", "Tesla", "Hawking",
      "Faraday", "Fermmi", "Curie", "Turing", "Mendel", "Heisenberg",
      "Sagan", "Oppenheimer", "Lovelace", "Hubble", "Maxwell", "Planck",
    };

  static private List<string> personalMascNames = new List<string> { "Marcus", "Elias", "Tobias", "Viktor", "Jonah", "Rafael" };
  static private List<string> personalFemNames = new List<string> { "Mira", "Selene", "Ada", "Lena", "Iris", "Noor" };
  static private List<string> personalLastNames = new List<string> { "Vance", "Okafor", "Reyes", "Halloran", "Ivanova", "Castellan" };

  /// <summary>
  /// Starts empty and is filled by SetNameLists or by a refill.
  /// </summary>
  static private List<string> freeSystemsNames = new List<string>();

  static private List<string> freeSettlementNames = new List<string>()
  {

  };

  static readonly List<string> settlementNamesIndex = new List<string>()
{
      // Default settlement names
    "Nova Haven", "Astroplex", "Nebula Outpost", "Terra Vista", "Starlight Enclave",
    "Cosmo Haven", "Horizon Station", "Astral Outpost", "Nexus", "Celestial Citadel",
    "Orion Outpost", "Eden", "Lunar Base Alpha", "Nebula Nexus", "Galaxy Glade",
    "Infinity Outpost", "Skyreach Settlement", "Solaris City", "Zenith Haven", "Aurora Metropolis",
};

  static readonly List<string> greekLetters = new List<string>()
  {
    "Alpha", "Beta", "Gamma", "Delta", "Epsilon", "Zeta", "Eta", "Theta",
    "Iota", "Kappa", "Lambda", "Mu", "Nu", "Xi", "Omicron", "Pi", "Rho",
    "Sigma", "Tau", "Upsilon", "Phi", "Chi", "Psi", "Omega"
  };

  static readonly List<string> hebrewLetters = new List<string>()
  {
    "Aleph", "Bet", "Gimel", "Dalet", "Hey", "Vav", "Zayin", "Het", "Tet",
    "Yud", "Kaf", "Lamed", "Mem", "Nun", "Samekh", "Ayin", "Pe", "Tsadi",
    "Qof", "Resh", "Shin", "Tav"
  };
}
