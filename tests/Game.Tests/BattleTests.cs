using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The battle's pause, camera, HUD, cover, crate, vehicle and the debug spawners.</summary>
public class BattleTests
{
    static string Text(string name) => Play.Find(name).GetComponent<TextMeshProUGUI>().text;

    /// <summary>Walks the trooper with the movement keys, x first (1.5 units a second).</summary>
    static void WalkTo(Play play, Vector3 target)
    {
        play.DriveTo(Play.Player, target);
        play.Run("wait 2");
    }

    [Fact]
    public void K7_TacticalPauseFreezesPansAndShowsEnemyPanels()
    {
        using var play = new Play();
        play.EnterCombat();
        GameObject enemy = Play.Enemies[0];
        Transform rig = Play.Find("Camera Rig").transform;

        play.Run("press Space", "wait 1");
        Assert.True(TacticalMode.tacticalPause);
        // Time is stopped, so the pan below has to run on unscaled time: the rig moves 3 units
        // while the enemy stays put.
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Play.Find("Pause Label"));
        Assert.NotNull(Play.Find("Pause Panel"));

        // The first look at the enemy, paused, shows its own gear.
        play.Run("point " + enemy.name, "wait 2");
        Assert.Equal(Play.Actor(enemy).primaryWeapon.weaponName, Text("weaponLabel"));
        Assert.Equal(Play.Actor(enemy).armor.name, Text("armorLabel"));
        // The label turns red only when the enemy's weapon damage is above the player's armour
        // reduction; equal values stay white.
        bool outguns = Play.Actor(enemy).primaryWeapon.damage > Play.Actor(Play.Player).armor.reduction;
        Assert.Equal(outguns ? Color.red : Color.white, Play.Find("weaponDamageLabel").GetComponent<TextMeshProUGUI>().color);

        Vector3 frozen = enemy.transform.position;
        Vector3 from = rig.position;
        // The pan runs along the rig's own axes, which the loose follow may have turned.
        play.Run("hold D 4");
        Assert.Equal(frozen, enemy.transform.position);
        Assert.Equal(3f, Vector2.Distance(from, rig.position), 3);

        play.Run("press Space", "wait 1");
        Assert.False(TacticalMode.tacticalPause);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Play.Find("Pause Label"));
        play.Run("point " + enemy.name, "wait 2");
        Assert.NotNull(Play.Find("Status Bars"));
        Assert.Null(Play.Find("Info Panel"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K8_CameraFollowsLeadsAndZoomsAndTheReticleTracksRecoil()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        Transform rig = Play.Find("Camera Rig").transform;
        Camera camera = Camera.main;

        play.Run("hold D+F 60", "wait 60");
        // The loose follow keeps the trooper within 3 units of the rig on each axis.
        Vector3 gap = Play.Player.transform.position - rig.position;
        Assert.True(System.Math.Abs(gap.x) < 3.1f && System.Math.Abs(gap.y) < 3.1f);

        play.Run("mouse 640 700", "hold Mouse1 10");
        Vector2 lead = Play.Player.transform.Find("Player Sprite").Find("Camera Scoot Anchor").position;
        // Holding Mouse1 aims, and the rig moves onto the scoot anchor on the trooper's sprite, to
        // within 0.05 units.
        Assert.True(Vector2.Distance(lead, rig.position) < 0.05f);

        play.Run("scroll -1");
        Assert.Equal(6f, camera.orthographicSize);
        // Eight more steps out from 6 would reach 14, but the size stops at 10; one step back in
        // gives 9.
        for (int i = 0; i < 8; i++) play.Run("scroll -1");
        Assert.Equal(10f, camera.orthographicSize);
        play.Run("scroll 1");
        Assert.Equal(9f, camera.orthographicSize);

        play.Run("mouse 900 500", "wait 1");
        Transform reticle = Play.Find("Reticle").transform;
        Assert.True(Vector2.Distance(camera.ScreenToWorldPoint(new Vector3(900, 500, 0)), reticle.position) < 0.01f);
        play.Run("button 0 30", "wait 1");
        float recoil = Play.Actor(Play.Player).primaryWeapon.currentRecoil;
        Assert.True(recoil > 0.05f);
        // Scale is 1 + 4 × recoil, and the upper bound lets the recoil read here be up to 0.006
        // lower than the value the scale was set from. For example, recoil 0.1 allows 1.4 to
        // 1.424.
        Assert.InRange(reticle.localScale.x, 1 + 4 * recoil, 1 + 4 * (recoil + 0.006f));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K9_HudShowsThePlayersState()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        CombatEntity hero = Play.Actor(Play.Player);
        Weapon rifle = hero.primaryWeapon;

        play.Run("wait 1");
        Assert.Equal($"Armor: {hero.armor.durability[0]}/{hero.armor.durability[1]}", Text("Armor Readout"));
        Assert.Equal("HP: 10/10", Text("HP Readout"));
        Assert.Equal(1f, Play.Find("Life Display").GetComponent<HealthBar>().healthBar.value);
        Assert.Equal("[ 30 of 30 ]", Text("Ammo Count"));
        Assert.Equal(rifle.reserveRounds.ToString(), Text("Reserve Readout"));
        Assert.Equal("Assault Rifle", Text("Weapon Label"));
        Assert.Equal(Color.white, Play.Find("Weapon Panel").GetComponent<Image>().color);
        // At 6 of 30 rounds the panel turns red; the magazine goes back to 30 so the shots below
        // start from full.
        rifle.magazineRounds = 6;
        play.Run("wait 1");
        Assert.Equal(Color.red, Play.Find("Weapon Panel").GetComponent<Image>().color);
        rifle.magazineRounds = 30;
        Assert.Equal("Heavy Assault Suit", Play.Player.transform.Find("Player Sprite").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Assault Rifle", Play.Player.transform.Find("Player Sprite").Find("Weapon").GetComponent<SpriteRenderer>().sprite.name);

        play.Run("mouse 640 700", "button 0 20", "wait 1");
        Assert.Equal($"[ {rifle.magazineRounds} of 30 ]", Text("Ammo Count"));
        // The reload readout runs one 0.02 s frame ahead of the fire control's timer.
        Assert.Equal(Play.Player.GetComponent<FireControl>().firingTimer + 0.02f, float.Parse(Text("Weapon Reload")), 3);
        play.Run("press R", "wait 2");
        Assert.Equal("--Reload--", Text("Ammo Count"));

        hero.armor.durability[0] = hero.armor.durability[1] / 2;
        play.Run("wait 1");
        Assert.Equal(0.5f, Play.Find("Life Display").GetComponent<HealthBar>().armorBar.value);
        Assert.Null(Play.Find("Prompt Label"));
        WalkTo(play, Play.Find("Supply Crate").transform.position + new Vector3(0.6f, 0, 0));
        Assert.Equal("[e] to use", Text("Prompt Label"));
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K10_NearbyCoverIsListedTintedAndPassedByOwnRounds()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        GameObject cover = Engine.SceneObjects.Where(go => go.GetComponent<Cover>() != null)
            .OrderBy(go => Vector2.Distance(go.transform.position, Play.Player.transform.position)).First();
        Color natural = cover.GetComponent<Cover>().naturalColor;

        WalkTo(play, cover.transform.position + new Vector3(-0.6f, 0, 0));
        MonoControl control = Play.Player.GetComponent<MonoControl>();
        Assert.Contains(cover, control.coverObjects);
        // Cover within reach is listed and drawn translucent green (alpha 0.25) instead of its
        // natural colour.
        Assert.Equal(new Color(0, 1, 0, 0.25f), cover.GetComponent<SpriteRenderer>().material.color);

        float armour = Play.Actor(cover).armor.durability[0];
        Vector3 aim = Camera.main.WorldToScreenPoint(cover.transform.position);
        play.Run($"mouse {aim.x} {aim.y}", "wait 1", "button 0 30", "wait 30");
        // Thirty frames of fire and thirty of flight leave the cover's armour as it was, so the
        // trooper's own rounds pass through.
        Assert.Equal(armour, Play.Actor(cover).armor.durability[0]);

        // 100 frames at 1.5 units a second is 2 seconds, which puts the trooper about 3 units
        // further left.
        play.Run("hold A 100", "wait 2");
        Assert.DoesNotContain(cover, control.coverObjects);
        Assert.Equal(natural, cover.GetComponent<SpriteRenderer>().material.color);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K11_SupplyCrateRefillsAndIsCarried()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        GameObject crate = Play.Find("Supply Crate");
        CombatEntity hero = Play.Actor(Play.Player);
        WalkTo(play, crate.transform.position + new Vector3(0.6f, 0, 0));

        hero.weaponsList[0].reserveRounds = 1;
        hero.weaponsList[1].reserveRounds = 1;
        play.Run("press E", "wait 1");
        Assert.Equal(120, hero.weaponsList[0].reserveRounds);
        Assert.Equal(60, hero.weaponsList[1].reserveRounds);
        // The first use and nine more make ten; the eleventh, after the reserve is cut to 1 again,
        // refills nothing.
        for (int i = 0; i < 9; i++) play.Run("press E", "wait 1");
        hero.weaponsList[0].reserveRounds = 1;
        play.Run("press E", "wait 1");
        Assert.Equal(1, hero.weaponsList[0].reserveRounds);

        play.Run("press G", "wait 1");
        MonoControl control = Play.Player.GetComponent<MonoControl>();
        Assert.Same(crate, control.carriedObject);
        Vector3 held = crate.transform.position;
        play.Run("hold W 50");
        // 50 frames of walking is 1.5 units up, so the carried crate must follow by more than 1.
        Assert.True(crate.transform.position.y > held.y + 1);
        play.Run("press G", "wait 1");
        Assert.Null(control.carriedObject);
        Assert.Null(crate.transform.parent);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K12_TrooperBoardsAndLeavesTheVehicle()
    {
        using var play = new Play();
        play.EnterCombat();
        Play.FreezeEnemies();
        GameObject vehicle = Play.Find("Vehicle");
        GameObject body = Play.Player.transform.Find("Player Sprite").gameObject;
        WalkTo(play, vehicle.transform.position + new Vector3(0.9f, 0, 0));
        play.Run("press G", "wait 1");
        Assert.Null(Play.Player.GetComponent<MonoControl>().carriedObject);

        play.Run("press E", "wait 1");
        Assert.False(body.activeSelf);
        Assert.False(body.GetComponent<Collider2D>().enabled);
        // IsChildOf also holds for a transform and itself, but here it shows the player rides
        // under the vehicle.
        Assert.True(Play.Player.transform.IsChildOf(vehicle.transform));

        play.Run("press E", "wait 1");
        Assert.True(body.activeSelf);
        Assert.True(body.GetComponent<Collider2D>().enabled);
        Assert.Null(Play.Player.transform.parent);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void K13_DebugSpawnersAddEnemies()
    {
        using var play = new Play();
        // This is set only around setup and cleared in finally, even if setup throws, so later
        // tests in the same process run without it.
        System.Environment.SetEnvironmentVariable("GAME_DEBUG_SPAWNERS", "1");
        try { play.EnterCombat(); }
        finally { System.Environment.SetEnvironmentVariable("GAME_DEBUG_SPAWNERS", null); }
        Play.FreezeEnemies();

        // Up to 10.1 s into the battle (frames of 0.02 s): three spawns, then the zombie.
        play.Run($"wait {(int)((10.1f - Play.Find("Director").GetComponent<Director>().time) / 0.02f)}");
        GameObject[] spawned = Play.Enemies.Where(e => e.name == "Hostile Trooper(Clone)").ToArray();
        Assert.Equal(4, spawned.Length);
        GameObject zombie = spawned.Last();
        Assert.Equal(new[] { "Assault Rifle", "Pistol" }, Play.Actor(zombie).weaponsList.Select(w => w.weaponName));
        Assert.Equal("Light Recon Suit", Play.Actor(zombie).armor.name);
        Assert.Equal("enemyFaction", Play.Actor(zombie).factionOwnerName);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
