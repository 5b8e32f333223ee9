// The host's part: builds the scenes the game loads as objects, the way Unity would load them.
// Art is blank.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("PlanetMap", PlanetMap);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static GameObject Prefab(string name, bool active)
    {
        GameObject go = GameObject.CreatePrefab(name);
        go.SetActive(active);
        return go;
    }

    static BoxCollider2D Trigger(GameObject go, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        return box;
    }

    static void PlanetMap()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(37.5f, 12.5f, -10f);

        Master master = Make("Master").AddComponent<Master>();
        master.currentScope = Master.GameScale.Planet;
        master.mapCamera = camera;
        master.gui = Make("GUI", null, false);
        master.menu = Make("Main Menu", master.gui, false);

        GameObject token = Prefab("Player Token", false);
        token.AddComponent<PartyMono>();
        token.AddComponent<CampaignControls>().planetsideObject = token;
        token.AddComponent<LocalRendering>();
        token.AddComponent<SpriteRenderer>();
        Trigger(token, 0.32f);
        token.AddComponent<Rigidbody2D>().isKinematic = true;
        master.playerTokenPrefab = token;

        BoardControl board = Make("Board Control").AddComponent<BoardControl>();
        GameObject tile = Prefab("Tile", false);
        tile.AddComponent<TileScripting>().display = tile.AddComponent<SpriteRenderer>();
        board.blankTile = tile;
        GameObject settlement = Prefab("Settlement", false);
        settlement.AddComponent<SpriteRenderer>();
        Trigger(settlement, 0.32f);
        settlement.AddComponent<SettlementMono>();
        settlement.AddComponent<SettlementBrain>();
        board.prototypeSettlement = settlement;
        GameObject army = Prefab("Army Token", true);
        army.AddComponent<SpriteRenderer>();
        Trigger(army, 0.32f);
        army.AddComponent<PartyMono>();
        army.AddComponent<MapPartyBrain>();
        army.AddComponent<MapBumpScript>();
        army.AddComponent<LocalRendering>();
        board.blankArmy = army;

        SolarHandler solar = Make("Solar Handler").AddComponent<SolarHandler>();
        foreach (string archetype in Enum.GetNames(typeof(Planet.PlanetArchetype)))
            solar.planetSprites.Add(new Sprite(archetype));
        GameObject planet = Prefab("Space Planet", false);
        planet.AddComponent<SpriteRenderer>();
        Trigger(planet, 1f);
        planet.AddComponent<PlanetMono>();
        solar.planetPrefab = planet;
        GameObject ship = Prefab("Player Ship", false);
        ShipSpriteManager shipSprites = ship.AddComponent<ShipSpriteManager>();
        shipSprites.shipHull = new Sprite("ship hull");
        shipSprites.shipFlare = Make("Flare", ship, false);
        ship.AddComponent<SpriteRenderer>().sprite = shipSprites.shipHull;
        ship.AddComponent<CampaignControls>().planetsideObject = ship;
        ship.AddComponent<Rigidbody2D>();
        Trigger(ship, 0.5f);
        solar.playerShipPrefab = ship;

        Make("Scene Control").AddComponent<SceneControl>();
        Make("Debug Campaign Timer").AddComponent<DebugCampaignTimer>();
        Make("EventSystem").AddComponent<EventSystem>();
    }
}
