using UnityEngine;

/// <summary>
/// This adds name and armor fields on top of CombatEntity.
/// </summary>
public class Infantry : CombatEntity {  // infanty soldiers, excludes vehicles, animals, or turrets (for now anyway)

    public string name;
    public Armor armor;

    public Infantry() {
    }

}
