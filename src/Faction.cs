/*
 * Holds a faction's names, its subfactions and its opinions of other factions. The copy
 * constructor, also reached through Clone, copies the opinion entries one by one and sets
 * subfactions to a new dictionary built by DeepCopy.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class Faction {
	public string factionTrueName;
	public string factionDisplayName;
	public Dictionary<string, Subfaction> subfactions = new Dictionary<string, Subfaction>();
	public Dictionary<string, FactionOpinion> factionOpinionsDict = new Dictionary<string, FactionOpinion>();

	public Faction() { }

	//copy constructor.
	public Faction(Faction factionIn) {
		this.factionTrueName = factionIn.factionTrueName;
		this.factionDisplayName = factionIn.factionDisplayName;

		var tempKeys = new List<string>(factionIn.factionOpinionsDict.Keys);
		var tempValues = new List<FactionOpinion>(factionIn.factionOpinionsDict.Values);
		for (byte i = 0; i < tempKeys.Count; i++) {
			factionOpinionsDict.Add(tempKeys[i], tempValues[i]);
		}

		// The copy is assigned once for each subfaction, so a source with none leaves this
		// faction's own empty dictionary.
		for (byte i = 0; i < factionIn.subfactions.Count; i++) {
			subfactions = factionIn.subfactions.DeepCopy();
		}
	}
	public Faction Clone() {
		return new Faction(this);
	}
}
