using System;
using System.Collections.Generic;

[System.Serializable]
public class Roster
{
  public List<Squad> squads = new List<Squad>();
}

/// <summary>
/// The barebones user interact with player squads or for NPCs to query
/// Since this is a campaign scale class, no references to game objects in world use strings keyed to instantiate as game object references
/// </summary>
[System.Serializable]
public class Squad
{
  /// <summary>
  /// Niche for the target which the squad is actively pursuing
  /// Example: Hunting a specific location, or holding some other location 
  /// </summary>
  public enum StandardObjective
  {
    HuntSoft,
    HuntHard,
    Escort,
    Capture,
    Hold,
    Resupply,
    Player,
  }
  public NamedCharacter leader;
  public string squadName;
  public byte rank;
  /// <summary>
  /// Placeholder combat strength.
  /// </summary>
  public float hpCap; //placeholder combat strength. Game calls / providers should bound this up by reducing some numbers of subordinates down
  public float hpCurrent;
  public float armorCap;
  public float armorCurrent;
  public float ammunitionCap;
  public float ammunitionCurrent;

  /// <summary>
  /// One head count per troop class, three in all.
  /// </summary>
  public short[] troops = new short[3]; //max 30 is a solid pair of squads

  public List<SquadPosition> positions = new List<SquadPosition>();
  public StandardObjective primaryObjective = StandardObjective.Capture;

  /// <summary>
  /// A copy with its own head counts and positions, so a party's losses stay its own.
  /// </summary>
  public Squad Clone()
  {
    Squad copy = (Squad)MemberwiseClone();
    copy.troops = (short[])troops.Clone();
    copy.positions = positions.ConvertAll(position => position.Clone());
    return copy;
  }
}

[System.Serializable]
public class SquadPosition
{
  public enum Status
  {
    active,
    wounded,
    dead,
  }

  public Status trooperStatus;
  public string positionName;
  public Loadout trooperLoadout;

  public SquadPosition Clone()
  {
    return (SquadPosition)MemberwiseClone();
  }
}

[Serializable]
public class Loadout
{
  public string loadoutName;
  public Armor equippedArmor;
  public Weapon primaryWeapon;
  public Weapon secondaryWeapon;
  public List<SupportEquip> supportEquip = new List<SupportEquip>();
}

[System.Serializable]
public class SupportEquip
{
  public string equipName;
  public string description;
  public SizeRequirement requirement;
  public Archetype archetype;
  public float power;
  public string where;
  public string flag;

  public SupportEquip()
  {
    //blank constructor
  }

  public SupportEquip(SupportEquip origin)
  {
    equipName = origin.equipName;
    description = origin.description;
    requirement = origin.requirement;
    archetype = origin.archetype;
    power = origin.power;
    where = origin.where;
    flag = origin.flag;
  }

  public SupportEquip Clone()
  {
    return new SupportEquip(this);
  }

  public enum SizeRequirement
  {
    Primary,
    Secondary,
  }

  public enum Archetype
  {
    Active,
    Passive,
    Deployable,
  }
}
