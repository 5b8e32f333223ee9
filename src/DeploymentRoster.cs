/*
 * Holds the combat entities deployed for a battle as a plain list.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeploymentRoster {
	public List<CombatEntity> deployedTroops = new List<CombatEntity>();
}
