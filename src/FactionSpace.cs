/*
 * Holds campaign-side faction data: a subfaction with its armies, settlements, heroes and
 * population arrays, plus the diplomacy types. Armies are keyed by party name, and TryAddArmy and
 * TryRemoveArmy check that key first through MayAddArmy and MayRemoveArmy, so a duplicate add or a
 * missing removal is logged and returns false instead of throwing. The opinion and bond structs
 * only store their constructor arguments.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Subfaction
{
  public string factionTrueRef;
  public string factionDisplayRef;
  public string subfactionTrueName;
  public string subfactionDisplayName;

  public NamedCharacter factionLeader;

  /// <summary>
  /// Keyed by partyName, so two parties with the same name cannot both be held by one subfaction.
  /// </summary>
  public Dictionary<string, CampaignParty> armies = new Dictionary<string, CampaignParty>();
  public Dictionary<string, Settlement> ownedSettlements = new Dictionary<string, Settlement>();

  public bool isPlayerSub;
  public bool isCrazyPirate;
  public List<NamedCharacter> factionHeroes; //subfactions have attached heroes. nobles etc

  //populations
  public int[] reserves = new int[3];
  public int[] civilians = new int[3];
  public int[] military = new int[3];
  public int[] wounded = new int[3];

  /// <summary>
  /// Checks only the name key: true when no army with this partyName is held yet.
  /// </summary>
  public bool MayAddArmy(CampaignParty army)
  {
    if (armies.ContainsKey(army.partyName))
    {
      return false;
    }
    else
    {
      return true;
    }
  }

  public bool TryAddArmy(CampaignParty army)
  {
    bool result = false;
    // Checking first keeps Dictionary.Add from throwing on a duplicate key; a duplicate instead
    // logs a warning and returns false.
    if (MayAddArmy(army))
    {
      armies.Add(army.partyName, army);
      result = true;
    }
    else
    {
      Debug.LogWarning("Tried to add duplicate army to dictionary");
      result = false;
    }

    return result;
  }

  private bool MayRemoveArmy(CampaignParty army)
  {
    if (armies.ContainsKey(army.partyName))
    {
      return true;
    }
    else
    {
      return false;
    }
  }

  public bool TryRemoveArmy(CampaignParty army)
  {
    Debug.Log("Trying to remove army from list: " + army.partyName);
    bool result;
    // When no army of that name is held, nothing is removed and the call logs an error and returns
    // false.
    if (MayRemoveArmy(army))
    {
      armies.Remove(army.partyName);
      result = true;
      Debug.Log("Army removed");
    }
    else
    {
      Debug.LogError("Could not remove requested army: " + army.partyName);
      result = false;
    }

    return result;
  }

}

[System.Serializable]
public class Diplomacy
{
  public enum DiplomaticStance
  {
    war,
    peace,
    alliance,
    truce,
    struggle,
  }

  public Dictionary<string, DiplomaticBond> diplomaticTie = new Dictionary<string, DiplomaticBond>();
}


/// <summary>
/// This is a single faction's opinion of another 
/// </summary>
[System.Serializable]
public struct FactionOpinion
{
  private Faction faction;
  private short opinion;

  public FactionOpinion(Faction factionIn, short opinionIn)
  {
    faction = factionIn;
    opinion = opinionIn;
  }

}

/// <summary>
/// Same thing as faction opinion, but for different keying
/// </summary>
[System.Serializable]
public struct SubfactOpinion
{
  private Subfaction subfact;
  private short opinion;

  public SubfactOpinion(Subfaction subfactIn, short opinionIn)
  {
    subfact = subfactIn;
    opinion = opinionIn;
  }

}

public struct DiplomaticBond
{
  private string subfactionOne;
  private string subfactionTwo;
  private short value;
  private Diplomacy.DiplomaticStance stance;

  /// <summary>
  /// Only code inside DiplomaticBond can call this constructor.
  /// </summary>
  private DiplomaticBond(string subA, string subB, short valueIn, Diplomacy.DiplomaticStance stanceIn)
  {
    subfactionOne = subA;
    subfactionTwo = subB;
    value = valueIn;
    stance = stanceIn;
  }
}
