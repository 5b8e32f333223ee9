using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class CampaignTests
{
    [Fact]
    public void C3_BoardShowsTheActivePlanetWithColouredNamedTokens()
    {
        using var play = new Play().StartOnMap();
        string here = Play.Campaign.activePlanet.planetName;

        // Only settlements on the active planet are drawn; settlements elsewhere keep their sprite
        // disabled.
        foreach (SettlementMono settlement in Engine.SceneObjects.Select(g => g.GetComponent<SettlementMono>()).Where(s => s != null))
            Assert.Equal(settlement.assignedSettlement.homePlanet == here, settlement.GetComponent<SpriteRenderer>().enabled);
        foreach (PartyMono party in Engine.SceneObjects.Select(g => g.GetComponent<PartyMono>()).Where(p => p != null))
        {
            Assert.Equal(party.campaignParty.hostPlanet == here, party.GetComponent<SpriteRenderer>().enabled);
            // Pirate parties are red, and every other faction's parties are green.
            Assert.Equal(party.campaignParty.factionRef == "Pirates" ? Color.red : Color.green, party.GetComponent<SpriteRenderer>().material.color);
            Assert.Equal(party.campaignParty.partyName, party.GetComponentInChildren<TextMeshProUGUI>().text);
        }
        string shown = play.Run("show");
        Assert.Contains("text GUI/Location Text: " + here, shown);
        Assert.Contains("tiles: 6241 shown", shown);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void C4_KeysMoveThePlayerToken()
    {
        using var play = new Play().StartOnMap();
        // Near a corner of the board, where no settlement (cells 5 to 19) or its guard stands.
        Play.Place(Play.Token, Play.Token.transform.position - new Vector3(10, 10));
        Vector3 start = Play.Token.transform.position;

        // 50 frames of W give 1.5 units up, then 25 of D give 0.75 right: the same 0.03 units a
        // frame on both axes.
        play.Run("hold W 50", "hold D 25");

        Assert.Equal(start.y + 1.5f, Play.Token.transform.position.y, 3);
        Assert.Equal(start.x + 0.75f, Play.Token.transform.position.x, 3);
    }

    [Fact]
    public void C5_EverySettlementRaisesOneGuardArmy()
    {
        using var play = new Play().StartWithPirates();
        SettlementBrain[] brains = Engine.SceneObjects.Select(g => g.GetComponent<SettlementBrain>()).Where(b => b != null).ToArray();

        Assert.NotEmpty(brains);
        foreach (SettlementBrain brain in brains)
        {
            Assert.True(brain.assignedSettlement.hasGuardArmy);
            Assert.Equal(brain.assignedSettlement.guardArmyName, brain.guardParty.name);
            Assert.Equal(brain.gameObject, brain.guardParty.GetComponent<MapPartyBrain>().objectiveObject);
            // Exactly one object with the guard's name means no settlement raised a second guard.
            Assert.Equal(1, Engine.SceneObjects.Count(g => g.name == brain.assignedSettlement.guardArmyName));
        }
    }

    [Fact]
    public void C6_PirateSettlementsSendRaidersAtThePlayer()
    {
        using var play = new Play().StartWithPirates();
        Settlement[] pirates = Play.Campaign.activeSystem.planetsList.Values.SelectMany(p => p.settlements).Where(s => s.ownerRef == "Pirates").ToArray();

        play.Run("wait 1510");

        foreach (Settlement settlement in pirates)
            Assert.NotNull(Play.Find(settlement.settlementName + " Raiders 0"));
        GameObject raider = Play.PartiesHere("Pirates").First(p => p.campaignParty.purpose == CampaignParty.PartyArchetype.pillage).gameObject;
        float before = Vector3.Distance(raider.transform.position, Play.Token.transform.position);
        play.Run("wait 100");
        // Over 100 more frames the pillaging party must close in by more than 0.15 units.
        Assert.True(Vector3.Distance(raider.transform.position, Play.Token.transform.position) < before - 0.15f);
        Assert.Equal(0, Engine.ErrorCount);

        // After a later start the wave count begins at 0 again, beside the saved raiders.
        play.Run("click GUI MainMenuButton", "click Main_Menu SaveGameButton");
        play.Start().Run("wait 3");
        Common.FireSpawnBroadcast();
        // Each new wave is placed on its settlement's home planet.
        foreach (Settlement settlement in pirates)
            Assert.Equal(settlement.homePlanet, Play.Find(settlement.settlementName + " Raiders 1").GetComponent<PartyMono>().campaignParty.hostPlanet);
    }

    [Fact]
    public void C8_SpaceViewFliesTheShipToAnotherPlanet()
    {
        using var play = new Play().StartOnMap();
        var planets = Play.Campaign.activeSystem.planetsList.Values.ToList();
        // A party standing where the token lands would start a fight.
        Planet goal = planets.Last(p => !Engine.SceneObjects.Any(go => go.GetComponent<PartyMono>() != null && go != Play.Token
            && Vector2.Distance(go.transform.position, Play.Landing(p.planetName)) < 1f));

        play.Run("press Z", "wait 1");
        GameObject ship = SolarHandler.playerShipTrue;
        Assert.True(ship.activeSelf);
        // In space the board token is gone and no map tile is drawn.
        Assert.Null(Play.Token);
        foreach (GameObject planet in SolarHandler.staticSolarHandler.spacePlanets)
        {
            Assert.True(planet.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(planet.GetComponent<PlanetMono>().assignedPlanet.archetype.ToString(), planet.GetComponent<SpriteRenderer>().sprite.name);
        }
        Assert.Contains("tiles: 0 shown", play.Run("show"));
        Assert.Contains("Location Text: " + Play.Campaign.activeSystem.systemName, play.Run("show"));

        play.Run("hold W 10");
        Assert.True(ship.GetComponent<ShipSpriteManager>().shipFlare.activeSelf);
        // The ship is driven onto the goal's grid address, where E lands it.
        play.DriveTo(ship, BoardControl.VectorFromAddress(goal.planetLoc));
        play.Run("press E", "wait 1");

        Assert.Equal(goal.planetName, Play.Campaign.activePlanet.planetName);
        Assert.False(ship.activeSelf);
        Assert.Equal(Play.Landing(goal.planetName).x, Play.Token.transform.position.x);
        Assert.True(Play.Token.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void C8_ZThenZOrEBesideATownThenBesideThePlanetPutTheTokenBackOnItsBoard()
    {
        using var play = new Play().StartWithPirates();
        float regionCentre = Play.Landing(Play.Campaign.activePlanet.planetName).x;

        play.Run("press Z", "press Z", "wait 1");
        // Z out and Z back puts the token at the centre of its region, the same spot a landing
        // uses.
        Assert.Equal(regionCentre, Play.Token.transform.position.x);

        // A town and its guard both stand beside the token, and the token stays there in space.
        SettlementMono town = Engine.SceneObjects.Select(g => g.GetComponent<SettlementMono>()).First(s => s != null
            && s.assignedSettlement.homePlanet == Play.Campaign.activePlanet.planetName && s.assignedSettlement.ownerRef != "Pirates"
            && Play.PartiesHere("Pirates").All(p => Vector3.Distance(p.transform.position, s.transform.position) > 1f));
        // The town found above is neither pirate-owned nor within 1 unit of a pirate party, so E
        // beside it starts no fight.
        Play.Place(Play.Token, town.transform.position);
        play.Run("wait 1", "press E", "wait 1");
        // E beside the town leaves for space; a second E beside the planet lands back on the
        // board.
        Assert.Equal(Master.GameScale.Space, Master.GetScale());
        play.Run("press E", "wait 1");
        Assert.Equal(Master.GameScale.Planet, Master.GetScale());
        Assert.Equal(regionCentre, Play.Token.transform.position.x);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void C10_MenuSavesLoadsStartsAfreshResumesAndCloses()
    {
        using var play = new Play().StartOnMap();
        play.Run("hold W 20", "click GUI MainMenuButton");
        string save = Path.Combine(play.SaveFolder, "debugcharactername.cmp");
        // Deleting first makes File.Exists prove that this save wrote the file; File.Delete does
        // nothing when the file is missing.
        File.Delete(save);

        string saved = play.Run("click Main_Menu SaveGameButton", "click Main_Menu SaveGameButton");
        Assert.True(File.Exists(save));
        // Two clicks in a row print "Game saved!" only once.
        Assert.Single(saved.Split('\n'), l => l.StartsWith("Game saved!"));
        Assert.Equal("Saved!", Play.Find("Save Label").GetComponent<TextMeshProUGUI>().text);
        Vector3 spot = Play.Token.transform.position;

        play.Run("click Main_Menu LoadGameButton", "wait 2");
        // Loading puts the token back where it stood when the game was saved.
        Assert.Equal(spot, Play.Token.transform.position);
        Assert.Null(Play.Find("Main Menu"));
        play.Run("click GUI MainMenuButton");
        Assert.NotNull(Play.Find("Main Menu"));
        Assert.Equal(0f, Time.timeScale);

        SolarSystem system = Play.Campaign.activeSystem;
        play.Run("click Main_Menu NewGameButton", "wait 2");
        Assert.NotSame(system, Play.Campaign.activeSystem);
        // A new game writes its system to a .sol file named after the system.
        Assert.True(File.Exists(Path.Combine(play.SaveFolder, Play.Campaign.activeSystem.systemName + ".sol")));
        // A new campaign can put a pirate party on the spawn point, which starts a fight at once.
        if (Engine.ActiveScene == "CombatScene") play.Run("press BackQuote", "wait 3");
        Assert.Contains("Location Text: " + Play.Campaign.activePlanet.planetName, play.Run("show"));

        play.Run("click GUI MainMenuButton", "click Main_Menu ResumeButton");
        Assert.Null(Play.Find("Main Menu"));
        Assert.Equal(1f, Time.timeScale);
        play.Run("click GUI MainMenuButton", "click Main_Menu CloseButton");
        Assert.True(play.Host.Finished);
        Assert.Equal(0, Engine.ErrorCount);
    }

    [Fact]
    public void C11_ScreenButtonsOpenCloseAndPauseTime()
    {
        using var play = new Play().StartOnMap();
        play.Run("click GUI FormationButton");
        Assert.NotNull(Play.Find("Formation Screen"));
        Assert.Equal(0f, Time.timeScale);

        // The menu button swaps the formation screen for the menu, and a second press closes the
        // menu and restarts time.
        play.Run("click GUI MainMenuButton");
        Assert.Null(Play.Find("Formation Screen"));
        Assert.NotNull(Play.Find("Main Menu"));

        play.Run("click GUI MainMenuButton");
        Assert.Null(Play.Find("Main Menu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void C12_FormationScreenNamesSquadAndPosition()
    {
        using var play = new Play().StartOnMap();
        string shown = play.Run("click GUI FormationButton", "show");

        Assert.Contains("text GUI/Squad Button Text: Your Squad", shown);
        Assert.Contains("text GUI/Position Button Text: debugcharactername", shown);
    }

    static TMP_Dropdown Dropdown(string name) => Play.Find(name).GetComponent<TMP_Dropdown>();
    static string Chosen(string name) => Dropdown(name).options[Dropdown(name).value].text;

    [Fact]
    public void C13_EquipmentScreenAppliesAndResetsTheLoadout()
    {
        using var play = new Play().StartOnMap();
        play.Run("click GUI FormationButton");
        Loadout gear = Play.Campaign.playerCharacter.combatGear;

        // Weapons of size 3 and up fill the primary list and sizes 1 and 2 fill the secondary,
        // both in the order of Indexes.
        Assert.Equal(Indexes.weapons.Values.Where(w => w.weaponSize >= 3).Select(w => w.weaponName), Dropdown("Primary Weapon Dropdown").options.Select(o => o.text));
        Assert.Equal(Indexes.weapons.Values.Where(w => w.weaponSize is 1 or 2).Select(w => w.weaponName), Dropdown("Secondary Weapon Dropdown").options.Select(o => o.text));
        Assert.Equal(Indexes.auxSupportGear.Values.Where(e => e.requirement == SupportEquip.SizeRequirement.Secondary).Select(e => e.equipName), Dropdown("Aux Support Two Dropdown").options.Select(o => o.text));
        Assert.Equal("Heavy Assault Suit", Chosen("Armor Dropdown"));
        Assert.Equal("Assault Rifle", Chosen("Primary Weapon Dropdown"));
        Assert.Equal("Comms Pack", Chosen("Primary Support Dropdown"));
        Assert.Equal("Extended Ammunition Reserves", Chosen("Aux Support One Dropdown"));

        play.Run($"select Primary_Weapon_Dropdown {Play.OptionIndex("Primary Weapon Dropdown", "HMG")}", $"select Aux_Support_One_Dropdown {Play.OptionIndex("Aux Support One Dropdown", "Auto-Repair Nanites")}", "click Equipment_Screen ApplyButton");
        Assert.Equal("HMG", gear.primaryWeapon.weaponName);
        Assert.Contains("text GUI/weaponName: HMG", play.Run("show"));
        // The Heavy Assault Suit carries three support items; the Medium Combat Suit below leaves
        // two and blanks the second auxiliary name.
        Assert.Equal(3, gear.supportEquip.Count);

        play.Run($"select Armor_Dropdown {Play.OptionIndex("Armor Dropdown", "Medium Combat Suit")}", "click Equipment_Screen ApplyButton");
        Assert.Equal(2, gear.supportEquip.Count);
        Assert.Equal("", Play.Find("auxEquipTwoName").GetComponent<TextMeshProUGUI>().text);

        // Reset restores the last applied loadout, not the choices made since or the first
        // entries.
        play.Run("select Primary_Weapon_Dropdown 0", "select Aux_Support_One_Dropdown 0", "click Equipment_Screen ResetButton");
        Assert.Equal("HMG", Chosen("Primary Weapon Dropdown"));
        Assert.Equal("Auto-Repair Nanites", Chosen("Aux Support One Dropdown"));
        Assert.Equal("Medium Combat Suit", Chosen("Armor Dropdown"));
        Assert.Equal(0, Engine.ErrorCount);
    }
}
