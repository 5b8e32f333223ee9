/*
 * Drives a full game through the Play helper into a fight with a lone pirate party, then checks
 * the combat scene end to end: setup from the encounter, trooper movement and aim, firing,
 * reloading and weapon cycling, rounds and grenades, enemy AI, and the ways back to the planet
 * map. Each test opens its own Play. Its EnterCombat starts or restarts a campaign until a pirate
 * party stands alone on the player's planet, then drives the map token into that party. Commands
 * such as hold, wait and button step the engine by frames, and every test checks that the engine
 * logged no error.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
    [Fact]
    public void C7_BumpingAPirateRecordsSavesAndLoadsCombat()
    {
        using var play = new Play();
        // EnterCombat waits at most 50 frames for the combat scene, plus two more, and carries on
        // either way; the scene check below is what catches a fight that never started.
        play.EnterCombat();

        Assert.Equal("CombatScene", Engine.ActiveScene);
        Assert.EndsWith(" against Your Party", SceneControl.playerEncounter.encounterName);
        Assert.Contains("Transitioning to combat scene", play.Output);
        // Entering combat writes the campaign save into this Play's own temporary folder, named
        // after the debug character with the .cmp extension.
        Assert.True(File.Exists(Path.Combine(play.SaveFolder, "debugcharactername.cmp")));
        Assert.Equal(0, Engine.ErrorCount);

        // The save made on entering combat holds the token on the pirates: a later start goes back into the fight.
        play.Start().Run("wait 5");
        // Start cleared the engine and the game's static fields, so reaching CombatScene again
        // with a Battle Master and a Player shows both were rebuilt from the save on disk alone.
        Assert.Equal("CombatScene", Engine.ActiveScene);
        Assert.NotNull(Play.Find("Battle Master"));
        Assert.NotNull(Play.Player);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K1_BattleIsSetUpFromTheEncounter()
    {
        using var play = new Play();
        // The returned party is the encounter's party other than Your Party; its first squad is
        // what the enemy troopers are checked against below.
        CampaignParty pirates = play.EnterCombat();
        // The player character's combat gear is the reference for the hero's weapons, armour and
        // support item.
        Loadout gear = Play.Campaign.playerCharacter.combatGear;

        Assert.Equal(6241, Play.Find("Terrain Tiles").transform.childCount);
        // Cover is random, so only its presence is checked, not its count.
        Assert.True(Play.Find("Cover Objects").transform.childCount > 0);
        CombatEntity hero = Play.Actor(Play.Player);
        Assert.Equal("debugcharactername", hero.name);
        // Order matters here: the hero's weapons list must hold the primary first, then the
        // secondary.
        Assert.Equal(new[] { gear.primaryWeapon.weaponName, gear.secondaryWeapon.weaponName }, hero.weaponsList.Select(w => w.weaponName));
        Assert.Equal(gear.equippedArmor.name, hero.armor.name);
        // Both sides are booleans, so a Radar object must exist exactly when the first support
        // item is the Comms Pack and be absent otherwise.
        Assert.Equal(gear.supportEquip[0].equipName == "Comms Pack", Play.Find("Radar") != null);
        SquadPosition[] positions = pirates.squadsList.squads[0].positions.ToArray();
        // Both name lists are sorted, so spawn order doesn't matter; there must be one enemy per
        // squad position, each named "Pirate " plus that position's name.
        Assert.Equal(positions.Select(p => "Pirate " + p.positionName).OrderBy(n => n), Play.Enemies.Select(e => e.name).OrderBy(n => n));
        // Each enemy's primary weapon must match the trooper loadout of the position whose name it
        // carries.
        foreach (GameObject enemy in Play.Enemies)
            Assert.Equal(positions.First(p => "Pirate " + p.positionName == enemy.name).trooperLoadout.primaryWeapon.weaponName, Play.Actor(enemy).primaryWeapon.weaponName);
        Assert.NotNull(Play.Find("Combat UI"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K2_TrooperWalksSprintsAimsAndTurnsToTheMouse()
    {
        using var play = new Play();
        play.EnterCombat();
        Transform body = Play.Player.transform;

        // Each case holds its keys for 50 frames, waits one more frame and measures the x gained.
        // Walking covers 1.5 units, 0.03 a frame. Sprinting with F triples that to 4.5, and aiming
        // with the right mouse button halves it to 0.75. Precision 2 compares to two decimal
        // places.
        foreach (var (keys, speed) in new[] { ("D", 1.5f), ("D+F", 4.5f), ("D+Mouse1", 0.75f) })
        {
            float x = body.position.x;
            play.Run($"hold {keys} 50", "wait 1");
            Assert.Equal(speed, body.position.x - x, 2);
        }

        // The mouse goes 100 pixels right of the trooper on screen, so it aims along +x; a sprite
        // turned to face +x has a z rotation of 270, that is -90 degrees, compared to whole
        // degrees.
        Vector3 screen = Camera.main.WorldToScreenPoint(body.position);
        play.Run($"mouse {screen.x + 100} {screen.y}", "wait 1");
        Assert.Equal(270f, body.Find("Player Sprite").rotation.eulerAngles.z, 0);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K3_WeaponsFireReloadAndCycle()
    {
        using var play = new Play();
        play.EnterCombat();
        // Enemy AI is switched off and velocities zeroed, so the fight can't disturb the weapon
        // values read below.
        Play.FreezeEnemies();
        Weapon rifle = Play.Actor(Play.Player).primaryWeapon;
        Assert.Equal("Assault Rifle", rifle.weaponName);

        // Twenty frames of left button must spend 7 to 9 rounds of the 30-round magazine, about
        // one round every 20 / 8 = 2.5 frames.
        play.Run("mouse 640 700", "button 0 20");
        Assert.InRange(rifle.magazineRounds, 30 - 9, 30 - 7);
        // Fifty more frames of fire must build recoil to between 0.2 and 0.25, and sixty idle
        // frames must bring it back under 0.05.
        play.Run("button 0 50");
        Assert.InRange(rifle.currentRecoil, 0.2f, 0.25f);
        play.Run("wait 60");
        Assert.True(rifle.currentRecoil < 0.05f);

        // Reserve and rounds spent are read now, before the pistol is used, so the reload can
        // later be checked to draw exactly the spent count from the reserve.
        short reserve = rifle.reserveRounds, spent = (short)(30 - rifle.magazineRounds);
        // Q cycles to the pistol, and three frames of fire show the pistol spends rounds from its
        // own magazine.
        play.Run("press Q", "wait 1", "button 0 3");
        Weapon pistol = Play.Actor(Play.Player).primaryWeapon;
        Assert.True(pistol.weaponName == "Pistol" && pistol.magazineRounds < pistol.magazineCap);
        play.Run("press Q", "wait 1");
        // A second Q must bring back the very same rifle instance, so its magazine and reserve
        // survive the switch.
        Assert.Same(rifle, Play.Actor(Play.Player).primaryWeapon);

        // R reloads the weapon in hand, not the one fired last.
        play.Run("press R", "wait 1");
        // One frame after R, the magazine is already full and the reserve lower by the spent
        // rounds, while the reload flag is still set.
        Assert.Equal(30, rifle.magazineRounds);
        Assert.Equal(reserve - spent, rifle.reserveRounds);
        Assert.True(rifle.isReloading);

        // Even 120 frames later the test requires the reload flag to stay set, and 100 frames of
        // trigger to leave the magazine at 30.
        play.Run("wait 120", "button 0 100");
        Assert.True(rifle.isReloading && rifle.magazineRounds == 30);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K4_RoundsFlyHitThroughArmourAndKill()
    {
        using var play = new Play();
        // Passing HMG makes EnterCombat pick that primary on the equipment screen before driving
        // into the party.
        play.EnterCombat("HMG");
        // TargetAt removes the cover, sends the other enemies to 24,24, and freezes the first
        // enemy 2 units right of the trooper, so rounds can only meet that target.
        GameObject target = play.TargetAt(new Vector3(2, 0, 0));
        CombatEntity enemy = Play.Actor(target);
        // The current armour durability is kept so the burst's wear can be compared after it.
        float armour = enemy.armor.durability[0];

        play.Run("point " + target.name, "wait 1", "button 0 3");
        // Matching the shooter as well as the clone name keeps out rounds fired by any other
        // combat entity.
        GameObject round = Engine.SceneObjects.First(go => go.name == "Round(Clone)" && go.GetComponent<Unguided>().shooter == Play.Actor(Play.Player));
        // The target lies along +x, so the round's up axis must point mostly that way; 0.7 is
        // about the cosine of 45 degrees.
        Assert.True(round.transform.up.x > 0.7f);
        play.Run("wait 30");
        // While the armour holds, the hits wear down its durability and hp[0] must still equal
        // hp[1].
        Assert.True(enemy.armor.durability[0] < armour);
        Assert.Equal(enemy.hp[1], enemy.hp[0]);

        // With the armour broken by hand, 40 frames of fire must destroy the target, and Unity's
        // == reports a destroyed object as null.
        enemy.armor.durability[0] = 0;
        play.Run("button 0 40");
        Assert.True(target == null);
        // The kill is credited to the first battle objective, and the player keeps 10 hp because
        // the target's AI was off.
        Assert.Equal(1, BattleMaster.staticBattleMaster.objectives[0].kills);
        Assert.Equal(10f, Play.Actor(Play.Player).hp[0]);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K4_RoundsExpireAtRangeAndGrenadesBurst()
    {
        using var play = new Play();
        play.EnterCombat("Grenade Launcher");
        // The target stands 3 units straight above the trooper and is fired at with two frames of
        // trigger.
        GameObject target = play.TargetAt(new Vector3(0, 3, 0));
        float armour = Play.Actor(target).armor.durability[0];

        play.Run("point " + target.name, "wait 1", "button 0 2");
        // A burst grenade stays in the scene, only deactivated, which is why the second shot below
        // is found with Last instead of First.
        GameObject grenade = Engine.SceneObjects.First(go => go.name == "Grenade(Clone)");
        // After seventy frames the grenade must have burst on the target 3 units away, worn its
        // armour and gone inactive.
        play.Run("wait 70");
        Assert.True(Play.Actor(target).armor.durability[0] < armour);
        Assert.False(grenade.activeSelf);

        // The mouse at the screen's left edge aims far past the launcher's reach, and the grenade
        // is measured from where the trooper stands after firing.
        play.Run("mouse 0 360", "wait 10", "button 0 2");
        grenade = Engine.SceneObjects.Last(go => go.name == "Grenade(Clone)");
        Vector3 from = Play.Player.transform.position;
        play.Run("wait 40");
        // After 40 frames the grenade must lie 4.9 to 5.3 units from that spot, so a shot aimed
        // past its range stops at about 5 units.
        Assert.InRange(Vector3.Distance(from, grenade.transform.position), 4.9f, 5.3f);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K5_EnemiesHuntThePlayerAndObeyMoveOrders()
    {
        using var play = new Play();
        play.EnterCombat();
        // The first enemy hunts, and the others are sent to 24,24 so they stay out of the distance
        // checks.
        GameObject hunter = Play.Enemies[0];
        float range = Play.Actor(hunter).primaryWeapon.range;
        foreach (GameObject other in Play.Enemies.Skip(1)) Play.Place(other, new Vector3(24, 24));
        // The hunter starts 1.4 times its weapon range to the trooper's right, outside that range.
        Play.Place(hunter, Play.Player.transform.position + new Vector3(range * 1.4f, 0, 0));

        play.Run("wait 1");
        AI brain = hunter.GetComponent<AI>();
        // One frame is enough for the AI to take the player as its hostile focus and face it: a z
        // rotation of 90 turns its up axis toward -x, back at the trooper.
        Assert.Same(Play.Player, brain.mainObjective.hostileFocus);
        Assert.Equal(90f, hunter.transform.rotation.eulerAngles.z, 0);
        // The magazine count is taken before the approach, to show later that the hunter fired.
        short rounds = Play.Actor(hunter).primaryWeapon.magazineRounds;
        play.Run("wait 200");
        // Two hundred frames must bring it inside its weapon range.
        Assert.True(Vector3.Distance(hunter.transform.position, Play.Player.transform.position) < range);
        // Within three quarters of its range the hunter stops closing in.
        for (int i = 0; i < 300 && Vector3.Distance(hunter.transform.position, Play.Player.transform.position) >= range * 0.75f; i++) play.Run("wait 1");
        // After the loop, capped at 300 frames, and two more frames, the hunter's velocity must be
        // exactly zero and its magazine lower than before.
        play.Run("wait 2");
        Assert.Equal(Vector2.zero, hunter.GetComponent<Rigidbody2D>().velocity);
        Assert.True(Play.Actor(hunter).primaryWeapon.magazineRounds < rounds);

        // At 2.6 times its range above the trooper, one frame is enough for the AI to drop its
        // hostile focus.
        Play.Place(hunter, Play.Player.transform.position + new Vector3(0, range * 2.6f, 0));
        play.Run("wait 1");
        Assert.Null(brain.mainObjective.hostileFocus);

        // The order point is the world point under screen position 1000,100; only x and y are
        // compared, since this conversion keeps the camera's own z.
        Vector3 order = Camera.main.ScreenToWorldPoint(new Vector3(1000, 100, 0));
        float[] before = Play.Enemies.Select(e => Vector2.Distance(e.transform.position, order)).ToArray();
        // N at that mouse position must give every enemy, the ones sent far away included, this
        // point as its target location.
        play.Run("mouse 1000 100", "press N", "wait 3");
        float[] after = Play.Enemies.Select(e => Vector2.Distance(e.transform.position, order)).ToArray();
        Assert.All(Play.Enemies, e => Assert.Equal((Vector2)order, (Vector2)e.GetComponent<AI>().targetLocation));
        // In three frames each enemy must have moved closer, or already stand within a quarter of
        // the hunter's range of the point.
        Assert.All(before.Zip(after), pair => Assert.True(pair.Second < pair.First || pair.Second < range * 0.25f));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K6_WinningRemovesTheBeatenParty()
    {
        using var play = new Play();
        CampaignParty pirates = play.EnterCombat();

        // Setting every enemy's current hp to zero must end the fight in the player's favour
        // within 60 frames, whose output is kept.
        foreach (GameObject enemy in Play.Enemies) Play.Actor(enemy).hp[0] = 0;
        string back = play.Run("wait 60");

        Assert.Equal("PlanetMap", Engine.ActiveScene);
        // Counting the lines checks that the combat cleanup ran exactly once.
        Assert.Single(back.Split('\n'), l => l.StartsWith("Calling prototype clean combat"));
        // The beaten party must be gone from the Pirates subfaction of Great Faction and from the
        // map, while the player's token remains.
        Assert.False(Play.Campaign.factionsDict["Great Faction"].subfactions["Pirates"].armies.ContainsKey(pirates.partyName));
        Assert.Null(Play.Find(pirates.partyName));
        Assert.NotNull(Play.Token);
        // A party named after a settlement plus " Defense Force" is that settlement's guard, and
        // then the settlement must no longer report a guard army; for a party with no such
        // settlement, home is null and the check is skipped.
        Settlement home = Play.Campaign.activeSystem.planetsList.Values.SelectMany(p => p.settlements).FirstOrDefault(s => s.settlementName + " Defense Force" == pirates.partyName);
        if (home != null) Assert.False(Engine.SceneObjects.First(g => g.name == home.settlementName).GetComponent<SettlementMono>().assignedSettlement.hasGuardArmy);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K6_LosingOrFleeingReturnsToTheMap()
    {
        // Each case has its own Play and save folder, and EnterCombat starts the engine over in
        // each.
        using (var play = new Play())
        {
            play.EnterCombat();
            // Losing: with the player's hp at zero, three frames must bring the game back to the
            // map.
            Play.Actor(Play.Player).hp[0] = 0;
            play.Run("wait 3");
            Assert.Equal("PlanetMap", Engine.ActiveScene);
            Assert.Equal(0, Engine.ErrorCount);
        }
        using (var play = new Play())
        {
            play.EnterCombat();
            // Cover from noise could stand in the way out.
            Object.Destroy(Play.Find("Cover Objects"));
            // Fleeing: sprinting down for 120 frames at 4.5 units per 50 frames, as measured in
            // K2, covers about 10.8 units, and that must take the trooper off the field.
            play.Run("hold S+F 120", "wait 2");
            Assert.Equal("PlanetMap", Engine.ActiveScene);
            Assert.Equal(0, Engine.ErrorCount);
        }
    }

    [Fact]
    public void C9_BackquoteSwitchesBetweenMapAndCombat()
    {
        // StartOnMap tries up to ten fresh starts until the first frames leave the game on the
        // planet map.
        using var play = new Play().StartOnMap();
        string save = Path.Combine(play.SaveFolder, "debugcharactername.cmp");
        // The save is deleted so that only the backquote can bring it back.
        File.Delete(save);

        // On the map, backquote writes the save and starts the Battle Master, and three frames
        // later the game must be back on the planet map at planet scale.
        play.Run("press BackQuote", "wait 1");
        Assert.True(File.Exists(save));
        Assert.Contains("Battle Master starting", play.Output);
        play.Run("wait 3");
        Assert.Equal("PlanetMap", Engine.ActiveScene);
        Assert.Equal(Master.GameScale.Planet, Master.GetScale());
        Assert.Equal(0, Engine.ErrorCount);

        // From inside a fight, backquote must return to the map within two frames.
        play.EnterCombat();
        play.Run("press BackQuote", "wait 2");
        Assert.Equal("PlanetMap", Engine.ActiveScene);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
