/*
 * Serializable pairing of a character's name with its combat Loadout.
 */
using UnityEngine;

[System.Serializable]
public class NamedCharacter
{
    public string name;
    public Loadout combatGear;
}
