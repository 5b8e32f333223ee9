/*
 * Plain data holder for a battle's kill count and whether the player was defeated.
 */
using UnityEngine;

public class TactObjective
{
    public ushort kills = 0;
    public bool playerDefeated = false;
}
