/*
 * Serializable faction label and player flag; PlayerFriendly returns false for any faction.
 */
using System;
using UnityEngine;

[Serializable]
public class CombatFaction
{
    public string name = "FactionName";
    public bool isPlayer;
    public static bool PlayerFriendly(CombatFaction testedFaction)
    {
        return false;
    }
}
