// The host's part: builds the scenes the game loads as objects, the way Unity would load them.
// Art is blank.
using System;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    // Layers: Unity's own (interact sensors, and cover sensors kept out of mouse rays), then those
    // Indexes names (troopers' sprites are its low priority layer).
    const int interactLayer = 1, coverSensorLayer = 2, infantryLayer = 6, vehicleLayer = 7, coverLayer = 8, spriteLayer = 9, projectileLayer = 10;

    /// <summary>
    /// Must run before Host.Start, since a scene load finds its builder by name; registering a name
    /// again replaces its builder.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("PlanetMap", PlanetMap);
        Engine.RegisterScene("CombatScene", CombatScene);
        // The layer collision matrix: interact sensors meet only troopers' sprites, cover sensors
        // never meet sprites, sensors or rounds, and rounds pass each other.
        for (int layer = 0; layer <= projectileLayer; layer++)
            if (layer != spriteLayer) Physics2D.IgnoreLayerCollision(interactLayer, layer);
        // With the loop above, layer 2 now ignores layers 1, 2, 9 and 10, so a cover sensor still
        // meets every other layer, among them infantry (6), vehicles (7) and cover (8).
        foreach (int layer in new[] { coverSensorLayer, spriteLayer, projectileLayer })
            Physics2D.IgnoreLayerCollision(coverSensorLayer, layer);
        Physics2D.IgnoreLayerCollision(projectileLayer, projectileLayer);
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so a child keeps its own local offsets; the
    /// active flag is applied after parenting.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Templates stored in game fields such as playerTokenPrefab; they come from
    /// GameObject.CreatePrefab instead of new GameObject, take no parent, and most of them start
    /// inactive.
    /// </summary>
    static GameObject Prefab(string name, bool active)
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A square trigger of the given side, so it reports overlaps without blocking; map tokens and
    /// settlements use 0.32 and planets use 1.
    /// </summary>
    static BoxCollider2D Trigger(GameObject go, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        return box;
    }

    /// <summary>
    /// The label sits on a new child of parent called name; its text defaults to empty.
    /// </summary>
    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        TextMeshProUGUI label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    /// <summary>A name label that stays upright over its host.</summary>
    static void Label(GameObject host)
    {
        // The chain runs from the host to Label Anchor to Label, and the tag points back at its
        // host.
        CampaignDisplayTag tag = host.AddComponent<CampaignDisplayTag>();
        tag.hostObject = host;
        tag.anchor = Make("Label Anchor", host).transform;
        tag.labelText = Text("Label", tag.anchor.gameObject);
    }

    /// <summary>The campaign GUI: orientation labels, main menu, formation and equipment screens. Returns the main menu.</summary>
    static GameObject CampaignGui(GameObject gui)
    {
        // The GUI root carries the screen switcher and the orientation texts; the menu and
        // formation screen below it start inactive.
        GUIMasterScript screens = gui.AddComponent<GUIMasterScript>();
        OrientationDisplay orientation = gui.AddComponent<OrientationDisplay>();
        orientation.nameText = Text("Name Text", gui);
        orientation.locationText = Text("Location Text", gui);

        GameObject menu = Make("Main Menu", gui, false);
        InGameMenu buttons = menu.AddComponent<InGameMenu>();
        GameObject saveButton = Make("Save Button", menu);
        buttons.saveButtonRendering = saveButton.AddComponent<Image>();
        buttons.saveLabel = Text("Save Label", saveButton, "Save Game");
        screens.mainMenu = menu;

        GameObject formation = Make("Formation Screen", gui, false);
        FormationGUI squads = formation.AddComponent<FormationGUI>();
        squads.squadPanel = Make("Squad Panel", formation);
        squads.positionPanel = Make("Position Panel", formation);
        // Both plates are active templates with a Plate Text child each, while the two debug
        // buttons are real children of their panels with their own texts.
        squads.squadButtonPlate = Prefab("Squad Button Plate", true);
        Text("Plate Text", squads.squadButtonPlate);
        squads.positionButtonPlate = Prefab("Position Button Plate", true);
        Text("Plate Text", squads.positionButtonPlate);
        squads.debugSquadButton = Make("Squad Button", squads.squadPanel);
        Text("Squad Button Text", squads.debugSquadButton);
        squads.debugPositionButton = Make("Position Button", squads.positionPanel);
        Text("Position Button Text", squads.debugPositionButton);
        squads.activeRenameTarget = Text("Rename Target", formation);
        screens.formationScreen = formation;

        // Equipment Screen is active itself but sits under the inactive formation screen, so it
        // stays hidden until that screen turns on.
        GameObject equipment = Make("Equipment Screen", formation);
        EquipmentSelection selection = equipment.AddComponent<EquipmentSelection>();
        selection.armorDropdown = Make("Armor Dropdown", equipment).AddComponent<TMP_Dropdown>();
        selection.primaryWeaponDropdown = Make("Primary Weapon Dropdown", equipment).AddComponent<TMP_Dropdown>();
        selection.secondaryWeaponDropdown = Make("Secondary Weapon Dropdown", equipment).AddComponent<TMP_Dropdown>();
        selection.primarySupportGearDropdown = Make("Primary Support Dropdown", equipment).AddComponent<TMP_Dropdown>();
        selection.auxSupportGearOneDropdown = Make("Aux Support One Dropdown", equipment).AddComponent<TMP_Dropdown>();
        selection.auxSupportGearTwoDropdown = Make("Aux Support Two Dropdown", equipment).AddComponent<TMP_Dropdown>();
        GameObject stats = Make("Stat Blocks", equipment);
        EquipmentSelectionDisplays displays = stats.AddComponent<EquipmentSelectionDisplays>();
        // The options component and the stat display point at each other.
        displays.optionsSet = selection;
        selection.statBlocks = displays;
        // Each public TextMeshProUGUI field of EquipmentSelectionDisplays gets a label named after
        // the field, so a new field of that type needs no line here; fields of other types stay
        // unset.
        foreach (System.Reflection.FieldInfo field in typeof(EquipmentSelectionDisplays).GetFields())
            if (field.FieldType == typeof(TextMeshProUGUI)) field.SetValue(displays, Text(field.Name, stats));
        return menu;
    }

    static void PlanetMap()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(37.5f, 12.5f, -10f);

        Master master = Make("Master").AddComponent<Master>();
        master.currentScope = Master.GameScale.Planet;
        master.mapCamera = camera;
        // The GUI root starts inactive; CampaignGui returns the main menu, which Master also holds
        // in its own field.
        master.gui = Make("GUI", null, false);
        master.menu = CampaignGui(master.gui);

        // The player token template starts inactive; its kinematic body is moved by scripts rather
        // than by forces, and Label gives it an upright name tag.
        GameObject token = Prefab("Player Token", false);
        token.AddComponent<PartyMono>();
        token.AddComponent<CampaignControls>().planetsideObject = token;
        token.AddComponent<LocalRendering>();
        token.AddComponent<SpriteRenderer>();
        Trigger(token, 0.32f);
        token.AddComponent<Rigidbody2D>().isKinematic = true;
        Label(token);
        master.playerTokenPrefab = token;

        BoardControl board = Make("Board Control").AddComponent<BoardControl>();
        GameObject tile = Prefab("Tile", false);
        // The tile's TileScripting draws through the tile's own SpriteRenderer; the show command
        // counts tiles by TileScripting and calls them shown by that renderer.
        tile.AddComponent<TileScripting>().display = tile.AddComponent<SpriteRenderer>();
        board.blankTile = tile;
        GameObject settlement = Prefab("Settlement", false);
        settlement.AddComponent<SpriteRenderer>();
        Trigger(settlement, 0.32f);
        settlement.AddComponent<SettlementMono>();
        settlement.AddComponent<SettlementBrain>();
        Label(settlement);
        board.prototypeSettlement = settlement;
        // Unlike the other map templates, the army token starts active.
        GameObject army = Prefab("Army Token", true);
        army.AddComponent<SpriteRenderer>();
        Trigger(army, 0.32f);
        army.AddComponent<PartyMono>();
        army.AddComponent<MapPartyBrain>();
        army.AddComponent<MapBumpScript>();
        army.AddComponent<LocalRendering>();
        Label(army);
        board.blankArmy = army;

        SolarHandler solar = Make("Solar Handler").AddComponent<SolarHandler>();
        // One blank sprite per PlanetArchetype name, in the enum's value order, is added to the
        // list SolarHandler already holds.
        foreach (string archetype in Enum.GetNames(typeof(Planet.PlanetArchetype)))
            solar.planetSprites.Add(new Sprite(archetype));
        GameObject planet = Prefab("Space Planet", false);
        planet.AddComponent<SpriteRenderer>();
        Trigger(planet, 1f);
        planet.AddComponent<PlanetMono>();
        Label(planet);
        solar.planetPrefab = planet;
        GameObject ship = Prefab("Player Ship", false);
        ShipSpriteManager shipSprites = ship.AddComponent<ShipSpriteManager>();
        shipSprites.shipHull = new Sprite("ship hull");
        // The flare child starts inactive, and the renderer shows the hull sprite; unlike the
        // token, the ship's body is not kinematic.
        shipSprites.shipFlare = Make("Flare", ship, false);
        ship.AddComponent<SpriteRenderer>().sprite = shipSprites.shipHull;
        ship.AddComponent<CampaignControls>().planetsideObject = ship;
        ship.AddComponent<Rigidbody2D>();
        Trigger(ship, 0.5f);
        solar.playerShipPrefab = ship;

        // Scene control, the campaign timer and the UI event system sit on plain, active root
        // objects.
        Make("Scene Control").AddComponent<SceneControl>();
        Make("Debug Campaign Timer").AddComponent<DebugCampaignTimer>();
        Make("EventSystem").AddComponent<EventSystem>();
    }

    static BoxCollider2D Solid(GameObject go, float size)
    {
        // Unlike Trigger, this is a solid box that bodies collide with.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        return box;
    }

    /// <summary>A trigger child whose collider senses what comes near its host.</summary>
    static GameObject Sensor(string name, GameObject host, int layer, float size)
    {
        // The layer is set first, and through the matrix in Register it decides what the sensor
        // can meet.
        GameObject sensor = Make(name, host);
        sensor.layer = layer;
        Trigger(sensor, size);
        return sensor;
    }

    /// <summary>A trooper: MonoControl and body on the root, "Player Sprite" as child 0 with its anchors, and a cover sensor.</summary>
    static MonoControl Trooper(string name)
    {
        // The trooper template starts inactive, with its root on the infantry layer, a 0.5 solid
        // box and a body.
        GameObject root = Prefab(name, false);
        root.layer = infantryLayer;
        MonoControl control = root.AddComponent<MonoControl>();
        control.actor.archetype = CombatEntity.EntityArchetype.Turret;
        root.AddComponent<Rigidbody2D>();
        Solid(root, 0.5f);
        // Made first, so it is child 0, and placed on the sprite layer, the only layer that
        // interact sensors meet, so crate and vehicle sensors notice troopers through this child.
        GameObject body = Make("Player Sprite", root);
        body.layer = spriteLayer;
        body.AddComponent<SpriteRenderer>();
        Solid(body, 0.5f);
        // A sensor with a 1.2 side on layer 2, which meets infantry, vehicles and cover but not
        // sprites, sensors or rounds; it reports to both the root and the MonoControl.
        ObjectSensor cover = Sensor("Cover Sensor", root, coverSensorLayer, 1.2f).AddComponent<ObjectSensor>();
        cover.host = root;
        cover.control = control;
        // The anchors sit 2 and 0.5 units above the body; CombatScene finds Weapon by this name,
        // so renaming it breaks the player's CombatRendering.
        Make("Camera Scoot Anchor", body).transform.localPosition = new Vector3(0, 2, 0);
        Make("Object Anchor", body).transform.localPosition = new Vector3(0, 0.5f, 0);
        Make("Weapon", body).AddComponent<SpriteRenderer>();
        control.sprite = body;
        return control;
    }

    static HealthBar Bars(GameObject holder)
    {
        // The armor slider comes first and the health slider second, both children of the holder,
        // which also carries the HealthBar.
        HealthBar bars = holder.AddComponent<HealthBar>();
        bars.armorBar = Make("Armor Bar", holder).AddComponent<Slider>();
        bars.healthBar = Make("Health Bar", holder).AddComponent<Slider>();
        return bars;
    }

    static GameObject Round(string name)
    {
        // An inactive projectile template on layer 10, so rounds pass through each other and
        // through both kinds of sensor; it is a 0.1 trigger with a kinematic body, drawn by its
        // own renderer.
        GameObject round = Prefab(name, false);
        round.layer = projectileLayer;
        Unguided flight = round.AddComponent<Unguided>();
        flight.rendering = round.AddComponent<SpriteRenderer>();
        Trigger(round, 0.1f);
        round.AddComponent<Rigidbody2D>().isKinematic = true;
        return round;
    }

    static void CombatScene()
    {
        Master master = Make("Master").AddComponent<Master>();
        master.currentScope = Master.GameScale.Combat;
        Make("Scene Control").AddComponent<SceneControl>();

        SpriteCan sprites = Make("Sprite Can").AddComponent<SpriteCan>();
        // Armor and weapon sprites take these names, in this order.
        foreach (string armor in new[] { "Light Recon Suit", "Medium Combat Suit", "Heavy Assault Suit", "Basic Power Armor" })
            sprites.armorSprites.Add(new Sprite(armor));
        foreach (string weapon in new[] { "Assault Rifle", "SMG", "Precision Rifle", "LMG" })
            sprites.weaponSprites.Add(new Sprite(weapon));

        GameObject field = Make("Battlefield");
        Battlefield battlefield = field.AddComponent<Battlefield>();
        GameObject tile = Prefab("Battle Tile", false);
        tile.AddComponent<SpriteRenderer>();
        GameObject cover = Prefab("Cover", false);
        // The cover template sits on layer 8, which cover sensors meet; its MonoControl holds two
        // hp values of 3 and armor with two durability values of 300 and reduction 1, and the
        // template is its own sprite. Its Cover component is what the show command counts.
        cover.layer = coverLayer;
        MonoControl wall = cover.AddComponent<MonoControl>();
        wall.actor.archetype = CombatEntity.EntityArchetype.CoverObject;
        wall.actor.name = "debug wall";
        wall.actor.hp = new float[] { 3, 3 };
        wall.actor.armor = new Armor { name = "debug aegis", durability = new float[] { 300, 300 }, reduction = 1 };
        wall.sprite = cover;
        Solid(cover, 0.32f);
        Cover tint = cover.AddComponent<Cover>();
        tint.hostObject = cover;
        tint.rendering = cover.AddComponent<SpriteRenderer>();
        // Battlefield gets one tile template and one cover template.
        battlefield.battlefieldTiles = new[] { tile };
        battlefield.battlefieldCover = new[] { cover };

        // The battle master object starts inactive, and Master keeps the object, not the
        // component.
        GameObject battle = Make("Battle Master", null, false);
        BattleMaster battleMaster = battle.AddComponent<BattleMaster>();
        master.battleMaster = battle;
        battleMaster.battleField = field;
        // Bullet slot 0 is the plain round and slot 1 is the grenade, whose Explosion has an
        // inactive explosion sprite child.
        battleMaster.bullets.Add(Round("Round"));
        GameObject grenade = Round("Grenade");
        Explosion blast = grenade.AddComponent<Explosion>();
        blast.hostObject = grenade;
        blast.explosionSprite = Make("Explosion Sprite", grenade, false);
        blast.explosionSprite.AddComponent<SpriteRenderer>();
        battleMaster.bullets.Add(grenade);
        // The beam template is active and draws with a LineRenderer.
        GameObject beam = Prefab("Beam", true);
        beam.AddComponent<LineRenderer>();
        battleMaster.beamEffects.Add(beam);

        MonoControl player = Trooper("Player Trooper");
        FootControls feet = player.gameObject.AddComponent<FootControls>();
        // FootControls gets the sprite child as its foot object and the root's body;
        // feet.fireControl is the FireControl component, while controlMaster.fireControl is the
        // trooper's GameObject.
        feet.footGO = player.sprite;
        feet.fiziksHost = player.GetComponent<Rigidbody2D>();
        feet.fireControl = player.gameObject.AddComponent<FireControl>();
        feet.controlMaster = player.gameObject.AddComponent<PrimaryControls>();
        feet.controlMaster.fireControl = player.gameObject;
        // The rendering sits on the sprite child: it draws the armor on that child's renderer and
        // the weapon on the Weapon child, found by name.
        CombatRendering looks = player.sprite.AddComponent<CombatRendering>();
        looks.actorHost = player.gameObject;
        looks.armoredHost = player.sprite.GetComponent<SpriteRenderer>();
        looks.weaponAnchor = player.sprite.transform.Find("Weapon").GetComponent<SpriteRenderer>();
        battleMaster.playerPrefab = player.gameObject;

        MonoControl hostile = Trooper("Hostile Trooper");
        // The hostile template gets AI, fire control and two hover panels, status bars and an info
        // panel, both made as children of the trooper.
        hostile.gameObject.AddComponent<AI>();
        hostile.gameObject.AddComponent<FireControl>();
        EntityMouseOver hover = hostile.gameObject.AddComponent<EntityMouseOver>();
        HealthBar bars = Bars(Make("Status Bars", hostile.gameObject));
        bars.master = hostile.gameObject;
        hover.statusBars = bars.gameObject;
        FightingDataPanel panel = Make("Info Panel", hostile.gameObject).AddComponent<FightingDataPanel>();
        panel.hostObject = hostile.gameObject;
        // As with the stat blocks, each public TextMeshProUGUI field of the panel gets a label
        // named after it.
        foreach (System.Reflection.FieldInfo label in typeof(FightingDataPanel).GetFields())
            if (label.FieldType == typeof(TextMeshProUGUI)) label.SetValue(panel, Text(label.Name, panel.gameObject));
        hover.infoPanels = panel.gameObject;
        battleMaster.debugHostilePrefab = hostile.gameObject;

        // The combat UI starts inactive; its radar, life bars, reticle, readouts, weapon panel,
        // prompt and timer texts are all its children.
        GameObject ui = Make("Combat UI", null, false);
        battleMaster.combatUI = ui;
        battleMaster.radar = Make("Radar", ui);
        battleMaster.lifeDisplay = Bars(Make("Life Display", ui));
        GameObject reticle = Make("Reticle", ui);
        reticle.AddComponent<Reticle>();
        reticle.AddComponent<SpriteRenderer>();
        ArmorHPDisplay readouts = Make("Armor HP Display", ui).AddComponent<ArmorHPDisplay>();
        readouts.armorReadout = Text("Armor Readout", readouts.gameObject);
        readouts.hpReadout = Text("HP Readout", readouts.gameObject);
        WeaponPanelDisplay weaponPanel = Make("Weapon Panel", ui).AddComponent<WeaponPanelDisplay>();
        weaponPanel.panel = weaponPanel.gameObject.AddComponent<Image>();
        weaponPanel.weaponLabel = Text("Weapon Label", weaponPanel.gameObject);
        weaponPanel.ammoCount = Text("Ammo Count", weaponPanel.gameObject);
        weaponPanel.reserveReadout = Text("Reserve Readout", weaponPanel.gameObject);
        ContextPromptUI prompt = Make("Context Prompt", ui).AddComponent<ContextPromptUI>();
        // The prompt label starts inactive and gets its text component directly rather than
        // through Text.
        prompt.textLabel = Make("Prompt Label", prompt.gameObject, false);
        prompt.captionText = prompt.textLabel.AddComponent<TextMeshProUGUI>();
        TimeDebugger timer = Make("Time Debugger", ui).AddComponent<TimeDebugger>();
        timer.timeDisplay = Text("Time Display", timer.gameObject);
        timer.weaponReload = Text("Weapon Reload", timer.gameObject);

        GameObject tactical = Make("Tactical Mode");
        TacticalMode mode = tactical.AddComponent<TacticalMode>();
        // Text makes the PAUSED label active, so it is switched off right after; the pause panel
        // starts inactive.
        mode.pauseLabel = Text("Pause Label", tactical, "PAUSED").gameObject;
        mode.pauseLabel.SetActive(false);
        tactical.AddComponent<TacticalPauseScreenPanel>().hidingPanel = Make("Pause Panel", tactical, false);

        // The camera rig starts inactive at (12, 2, -1.5) with the main camera as its child, and
        // its CameraControl is given the reticle.
        GameObject rig = Make("Camera Rig", null, false);
        rig.transform.position = new Vector3(12, 2, -1.5f);
        Make("Main Camera", rig).AddComponent<Camera>();
        rig.AddComponent<CameraControl>().reticleToken = reticle;
        battleMaster.combatCamera = rig;

        GameObject crate = Make("Supply Crate");
        // The crate is a solid Equipment entity; its 1.5 sensor sits on the interact layer, so it
        // fires only for troopers' sprites, and both the sensor component and SupplyBox link back
        // to it.
        crate.transform.position = new Vector3(10, 4, -1);
        crate.AddComponent<SpriteRenderer>();
        Solid(crate, 0.5f);
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<MonoControl>().actor.archetype = CombatEntity.EntityArchetype.Equipment;
        GameObject crateSensor = Sensor("Crate Sensor", crate, interactLayer, 1.5f);
        crateSensor.AddComponent<PhysicsTriggerSensor>().host = crate;
        crate.AddComponent<SupplyBox>().sensor = crateSensor;

        GameObject vehicle = Make("Vehicle");
        // The vehicle sits on layer 7 with its door 0.6 units to its right; its MonoControl is the
        // interact point that leads to the VehicleMono, and its 2 unit sensor works like the
        // crate's.
        vehicle.layer = vehicleLayer;
        vehicle.transform.position = new Vector3(8, 0, -1);
        vehicle.AddComponent<SpriteRenderer>();
        Solid(vehicle, 1f);
        VehicleMono chassis = vehicle.AddComponent<VehicleMono>();
        chassis.chassis = vehicle;
        chassis.primaryDoor = Make("Door", vehicle);
        chassis.primaryDoor.transform.localPosition = new Vector3(0.6f, 0, 0);
        MonoControl ride = vehicle.AddComponent<MonoControl>();
        ride.actor.archetype = CombatEntity.EntityArchetype.VehicleInteractPoint;
        ride.actor.vehicleStuff = chassis;
        Sensor("Vehicle Sensor", vehicle, interactLayer, 2f).AddComponent<PhysicsTriggerSensor>().host = vehicle;

        Make("Troop Command").AddComponent<TroopCommand>();
        Make("EventSystem").AddComponent<EventSystem>();

        // The debug spawners join the battle only when GAME_DEBUG_SPAWNERS is set.
        if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DEBUG_SPAWNERS")))
        {
            // Both spawners reuse the hostile trooper template.
            Make("Director").AddComponent<Director>().enemySpawns = new[] { hostile.gameObject };
            Make("Zombie Testing").AddComponent<ZombieTesting>().zombiePrefab = hostile.gameObject;
        }
    }
}
