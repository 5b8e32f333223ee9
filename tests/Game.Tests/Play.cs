using System;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scenes and commands, in a save folder of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    public Host Host { get; private set; }

    public Play()
    {
        Directory.CreateDirectory(SaveFolder);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveFolder);
        Scenes.Register();
    }

    /// <summary>A start of the program: the engine begins empty, as a new process would.</summary>
    public Play Start()
    {
        Engine.Reset();
        // The game's static lists, flags and counters start over, as in a new process.
        foreach (Type type in typeof(Master).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsInitOnly || field.IsLiteral) continue;
                object value = field.GetValue(null);
                if (value is IList list) list.Clear();
                else if (value is IDictionary dictionary) dictionary.Clear();
                else if (value is bool || value is byte || value is Enum) field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
        SceneControl.playerEncounter = new Encounter();
        // The frame of the last E switch: a new process has none, and its frame count starts over.
        typeof(CampaignInteractThing).GetField("entryFrame", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1);
        Console.SetOut(output);
        Host = new Host(output);
        Host.Start();
        return this;
    }

    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Execute(command);
        return output.ToString().Substring(from);
    }

    public string Output => output.ToString();

    public static GameObject Find(string name) => GameObject.Find(name);

    public static CampaignMaster Campaign => Master.staticMaster.campaignMaster;

    public static GameObject Token => GameObject.Find("PlayerPlanetObject");

    /// <summary>The party tokens of a subfaction that stand on the player's planet.</summary>
    public static PartyMono[] PartiesHere(string subfaction) => Engine.SceneObjects
        .Select(go => go.GetComponent<PartyMono>())
        .Where(p => p != null && p.gameObject.activeInHierarchy && (subfaction == null || p.campaignParty.factionRef == subfaction)
            && p.campaignParty.hostPlanet == Campaign.activePlanet.planetName && p.gameObject != Token)
        .ToArray();

    /// <summary>A pirate party on the player's planet that the token can meet alone.</summary>
    public static PartyMono LonePirate => PartiesHere("Pirates").FirstOrDefault(Alone);

    /// <summary>No other party within a unit of the party, nor of the spot a unit to its left where the token sets off.</summary>
    public static bool Alone(PartyMono party) => PartiesHere(null).All(o => o == party
        || Vector3.Distance(o.transform.position, party.transform.position) >= 1f && Vector3.Distance(o.transform.position, party.transform.position - new Vector3(1, 0)) >= 1f);

    /// <summary>
    /// A first start that stays on the map: a new campaign can place a pirate party right on the
    /// player's spawn point, and the first frame then starts a fight.
    /// </summary>
    public Play StartOnMap()
    {
        for (int tries = 0; tries < 10; tries++)
        {
            foreach (string file in Directory.GetFiles(SaveFolder)) File.Delete(file);
            Start();
            Run("wait 3");
            if (Engine.ActiveScene == "PlanetMap") break;
        }
        return this;
    }

    /// <summary>Starts, then asks for New Game until the player's planet holds a lone pirate party.</summary>
    public Play StartWithPirates()
    {
        StartOnMap();
        for (int tries = 0; tries < 40 && LonePirate == null; tries++)
        {
            Run("click GUI MainMenuButton", "click Main_Menu NewGameButton", "wait 3");
            if (Engine.ActiveScene != "PlanetMap") StartOnMap();
        }
        return this;
    }

    /// <summary>Drives the player token into a pirate party on its planet until the combat scene loads; returns the party fought.</summary>
    public CampaignParty EnterCombat(string weapon = null)
    {
        StartWithPirates();
        if (weapon != null) ChoosePrimary(weapon);
        DriveInto(LonePirate);
        for (int i = 0; i < 50 && Engine.ActiveScene != "CombatScene"; i++) Run("wait 1");
        Run("wait 2");
        return SceneControl.playerEncounter.involvedArmies.Values.First(p => p.partyName != "Your Party");
    }

    public static GameObject Player => GameObject.Find("Player");

    public static CombatEntity Actor(GameObject go) => go.GetComponent<MonoControl>().actor;

    public static GameObject[] Enemies => Engine.SceneObjects.Where(go => go.GetComponent<AI>() != null && go.activeInHierarchy).ToArray();

    public static void Place(GameObject go, Vector3 at) => go.transform.position = new Vector3(at.x, at.y, go.transform.position.z);

    /// <summary>Stops an enemy's brain and its last step, so that it stands where a test puts it.</summary>
    public static void Freeze(GameObject enemy)
    {
        enemy.GetComponent<AI>().enabled = false;
        enemy.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }

    public static void FreezeEnemies()
    {
        foreach (GameObject enemy in Enemies) Freeze(enemy);
    }

    /// <summary>
    /// Takes the random cover off the field, sends the other enemies to a far corner and stands the
    /// first, frozen, at an offset from the trooper: rounds then meet only that target.
    /// </summary>
    public GameObject TargetAt(Vector3 offset)
    {
        UnityEngine.Object.Destroy(Find("Cover Objects"));
        Run("wait 1");
        GameObject target = Enemies[0];
        foreach (GameObject other in Enemies.Skip(1)) Place(other, new Vector3(24, 24));
        Place(target, Player.transform.position + offset);
        Freeze(target);
        return target;
    }

    /// <summary>Where an option stands in the dropdown on the named object.</summary>
    public static int OptionIndex(string dropdown, string option) =>
        Find(dropdown).GetComponent<TMPro.TMP_Dropdown>().options.FindIndex(o => o.text == option);

    /// <summary>Picks a primary weapon on the equipment screen, as a player would before a fight.</summary>
    public void ChoosePrimary(string weapon)
    {
        Run("click GUI FormationButton");
        Run($"select Primary_Weapon_Dropdown {OptionIndex("Primary Weapon Dropdown", weapon)}", "click Equipment_Screen ApplyButton", "click GUI FormationButton");
    }

    /// <summary>Sets the token a unit left of a party that stands <see cref="Alone"/>, then drives it into the party.</summary>
    public void DriveInto(PartyMono party)
    {
        Place(Token, party.transform.position - new Vector3(1, 0));
        Run("wait 1");
        DriveTo(Token, party.transform.position);
    }

    /// <summary>The centre of a planet's board region, where the token lands on it.</summary>
    public static Vector2 Landing(string planet) => new Vector2(
        (Campaign.activeSystem.planetsList.Keys.ToList().IndexOf(planet) + 1) * BoardControl.regionSize + BoardControl.regionSize / 2, BoardControl.regionSize / 2);

    /// <summary>Drives a token or the ship to a point with the movement keys, x first.</summary>
    public void DriveTo(GameObject mover, Vector3 target, float unitsPerFrame = 0.03f)
    {
        float dx = target.x - mover.transform.position.x, dy = target.y - mover.transform.position.y;
        Run($"hold {(dx > 0 ? "D" : "A")} {(int)Math.Round(Math.Abs(dx) / unitsPerFrame)}");
        Run($"hold {(dy > 0 ? "W" : "S")} {(int)Math.Round(Math.Abs(dy) / unitsPerFrame)}");
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}
