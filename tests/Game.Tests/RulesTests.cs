/*
 * Checks the rules under the game: planet rolls, name pools, armour and damage, weapon cycling,
 * reloads from a short reserve, and a bump that starts no fight. The pure rule checks build
 * Planet, Armor, Weapon and CombatEntity objects directly, and the rest drive a Play started on
 * the map or in combat.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: rolls, names, damage, reloads and who counts as hostile.</summary>
public class RulesTests
{
    [Fact]
    public void PlanetsRollEveryArchetypeAndVolcanicOnesStayEmpty()
    {
        // Two hundred fresh rolls must cover all five archetypes, and only garden planets count as
        // habitable.
        var seen = new HashSet<Planet.PlanetArchetype>();
        for (int i = 0; i < 200; i++)
        {
            var planet = new Planet();
            planet.Initialize();
            seen.Add(planet.archetype);
            Assert.Equal(planet.archetype == Planet.PlanetArchetype.garden, planet.habitable);
        }
        Assert.Equal(5, seen.Count);

        using var play = new Play().StartOnMap();
        // In a started campaign, volcanic planets hold no settlements, and no settlement is owned
        // by the player.
        foreach (Planet planet in Play.Campaign.activeSystem.planetsList.Values)
        {
            if (planet.archetype == Planet.PlanetArchetype.volcanic) Assert.Empty(planet.settlements);
            Assert.DoesNotContain(planet.settlements, s => s.ownerRef == "Player");
        }
    }

    [Fact]
    public void NamePoolsNeverRepeatAName()
    {
        // Setting the lists twice must not duplicate entries: 40 settlement names drawn afterwards
        // must all differ.
        NameGenerator.SetNameLists();
        NameGenerator.SetNameLists();
        var names = Enumerable.Range(0, 40).Select(_ => NameGenerator.GetName(NameGenerator.NameType.settlement)).ToList();
        Assert.Equal(names.Count, names.Distinct().Count());
    }

    [Fact]
    public void ArmourSoaksDamageUntilItIsBroken()
    {
        var armour = new Armor { durability = new float[] { 10, 10 }, reduction = 3 };
        var trooper = new CombatEntity { armor = armour };
        var rifle = new Weapon { damage = 3 };
        var heavy = new Weapon { damage = 11 };

        // Reduction 3 against damage 3 leaves armour and hp untouched. An 11-damage hit takes 11 -
        // 3 = 8 off durability, from 10 to 2. The hp of 10 - 11 = -1 after two more hits shows one
        // heavy hit's full 11 reached hp with nothing taken off.
        trooper.GetHit(rifle, null);
        Assert.Equal(10f, armour.durability[0]);
        Assert.Equal(10f, trooper.hp[0]);
        trooper.GetHit(heavy, null);
        Assert.Equal(2f, armour.durability[0]);
        Assert.Equal(10f, trooper.hp[0]);
        trooper.GetHit(heavy, null);
        trooper.GetHit(heavy, null);
        Assert.Equal(10f - 11f, trooper.hp[0]);
        Assert.True(trooper.CheckDead());

        // With two weapons, cycling goes from the rifle to the heavy weapon and wraps back to the
        // rifle.
        trooper.weaponsList.AddMany(rifle, heavy);
        trooper.primaryWeapon = rifle;
        trooper.CycleWeapons();
        Assert.Same(heavy, trooper.primaryWeapon);
        trooper.CycleWeapons();
        Assert.Same(rifle, trooper.primaryWeapon);
    }

    [Fact]
    public void ReloadMovesWhatTheReserveHoldsAndNothingWhenEmpty()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        Weapon rifle = Play.Actor(Play.Player).primaryWeapon;

        // A reserve of 5, less than the magazine lacks, is moved whole: 10 + 5 = 15 in the
        // magazine and 0 left in reserve.
        rifle.magazineRounds = 10;
        rifle.reserveRounds = 5;
        play.Run("press R", "wait 1");
        Assert.Equal(15, rifle.magazineRounds);
        Assert.Equal(0, rifle.reserveRounds);

        // With the reserve empty, R 120 frames later starts nothing, so the reload flag stays
        // clear and the magazine stays at 15.
        play.Run("wait 120", "press R", "wait 1");
        Assert.False(rifle.isReloading);
        Assert.Equal(15, rifle.magazineRounds);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void BumpingAFriendlyPartyStartsNoFight()
    {
        using var play = new Play().StartWithPirates();
        // The nearest non-pirate party that stands alone is picked, so the drive reaches it
        // without meeting another party.
        PartyMono friend = Play.PartiesHere(null)
            .Where(p => p.campaignParty.factionRef != "Pirates" && Play.Alone(p))
            .OrderBy(p => Vector3.Distance(p.transform.position, Play.Token.transform.position)).First();

        play.DriveInto(friend);
        play.Run("wait 3");

        // The bump must be logged as not hostile and leave the encounter without armies, so the
        // game stays on the map.
        Assert.Contains("Parties not hostile to one another", play.Output);
        Assert.Equal("PlanetMap", Engine.ActiveScene);
        Assert.Empty(SceneControl.playerEncounter.involvedArmies);
    }
}
