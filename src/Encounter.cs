/*
 * Records a fight between campaign parties. Muster adds each arriving party and its subfaction
 * under unique keys, and SetName builds a name from the first two parties. Static helpers add
 * fights to or remove them from the campaign master's active list, and ClearPlayerFight removes
 * the scene's player encounter and then empties it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Encounter {
	public Dictionary<string, Subfaction> involvedFactions = new Dictionary<string, Subfaction>();
	public Dictionary<string, CampaignParty> involvedArmies = new Dictionary<string, CampaignParty>();
	public Master.GameScale location;
	public string planetName;
	public Address address;
	public string encounterName;

	public void Muster(GameObject armyIn) {
		CampaignParty attacker = armyIn.GetComponent<PartyMono>().campaignParty;

		// Subfactions are looked up only under the "Great Faction" entry, and a missing key there
		// or in its subfactions throws KeyNotFoundException.
		Subfaction attackerFaction = Master.staticMaster.campaignMaster.factionsDict["Great Faction"].
			subfactions[attacker.factionRef];

		// CheckAdd logs an error when the key is already present.
		involvedFactions.CheckAdd(attackerFaction.subfactionTrueName, attackerFaction);
		involvedArmies.CheckAdd(attacker.partyName, attacker);
	}

	public void SetName() {
		var preps = "against";
		var partyNames = new List<string>();
		foreach (var item in involvedArmies.Values) {
			partyNames.Add(item.partyName);
		}
		// Needs at least two armies or indexing throws; the order follows the dictionary's
		// enumeration, e.g. "Red against Blue".
		encounterName = partyNames[0] + " " + preps + " " + partyNames[1];
	}

	public static void RecordEncounter(Encounter fight) {
		Master.staticMaster.campaignMaster.activeFights.Add(fight);
	}

	public static void StrikeEncounter(Encounter fight) {
		Master.staticMaster.campaignMaster.activeFights.Remove(fight);
	}

	public static void ClearPlayerFight() {
		Debug.Log("Clearing the player encounter");
		// The fight is taken off the active list before its fields are cleared, so the same object
		// is matched by Remove.
		StrikeEncounter(SceneControl.playerEncounter);
		SceneControl.playerEncounter.involvedFactions.Clear();
		SceneControl.playerEncounter.involvedArmies.Clear();
		SceneControl.playerEncounter.planetName = null;
		SceneControl.playerEncounter.encounterName = null;
	}

	public static void CalcCasualties() {

	}
}
