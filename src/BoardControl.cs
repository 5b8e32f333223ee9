/*
 * Builds and drives the campaign planet board. Static genesis methods roll a solar system, its
 * planets and each planet's grid of elevation tiles, and save them. BuildBoard turns the active
 * system's stored planets into tile and settlement GameObjects, grouped under one box per planet.
 * Each box is shifted right by its index, so planet maps sit side by side. All their sprites start
 * hidden until ShowHideBoard turns one planet's renderers on. Address carries positions as a plain
 * x/y pair, with helpers converting to and from Unity vectors.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One map cell: its position in planet-local units, and an elevation from roughly 0 to 100 made by
/// PlanetMapGenesis.
/// </summary>
[System.Serializable]
public class WorldTile
{
    public Address address;
    public ushort elevation;
}

/// <summary>
/// Only x and y are kept; the Vector3 constructor drops z, so depth must be set again after
/// converting back.
/// </summary>
[System.Serializable]
public struct Address
{
    public float x, y;

    public Address(Address newAd)
    {
        this.x = newAd.x;
        this.y = newAd.y;
    }
    public Address(float xIn, float yIn)
    {
        x = xIn;
        y = yIn;
    }
    public Address(Vector2 unityIn)
    {
        x = unityIn.x;
        y = unityIn.y;
    }
    public Address(Vector3 unityIn)
    {
        x = unityIn.x;
        y = unityIn.y;
    }
}

public class BoardControl : MonoBehaviour
{
    #region Singletons
    /// <summary>
    /// Set by the first Awake and used by other scripts to reach the board.
    /// </summary>
    public static BoardControl staticBoardControl;
    #endregion

    #region Variables
    public SolarSystem starSystem = new SolarSystem();

    private List<GameObject> planetBoxes = new List<GameObject>();
    public GameObject prototypeSettlement;
    public GameObject blankTile;
    public GameObject blankArmy;

    public List<Sprite> mapImages;

    /// <summary>
    /// Side length of every planet map in world units, and also the x spacing between planet boxes
    /// in BuildBoard.
    /// </summary>
    public readonly static byte regionSize = 25;
    public readonly static float pixelSteps = .32f;

    /// <summary>
    /// Holds the system name while SystemGenesis builds that system's planets.
    /// </summary>
    private static string buildingSystemName = "";

    /// <summary>
    /// Bounds passed to Common.Roll for the number of planets in a new system.
    /// </summary>
    private static short planetMin = 1, planetMax = 4;
    #endregion

    #region Object Controls
    private void Awake()
    {
        if (staticBoardControl == null)
        {
            staticBoardControl = this;
        }

        else
        {
            // Only the duplicate component is removed, not its GameObject, so the first
            // BoardControl keeps serving every caller.
            Destroy(this);
        }
    }
    #endregion

    #region Object Creation
    public void BuildBoard()
    {
        // Copying Values into a list lets planets be indexed by k. planetBoxes[k] then matches
        // planet k only if planetBoxes was empty when BuildBoard began.
        List<Planet> planetList = new List<Planet>(Master.staticMaster.campaignMaster.activeSystem.planetsList.Values);

        for (ushort k = 0; k < Master.staticMaster.campaignMaster.activeSystem.planetsList.Count; k++)
        {
            Planet planetLocal = planetList[k];

            #region Object Instantiation

            Debug.Log("Creating planet box for " + planetLocal.planetName);
            // The box is named after the planet because ShowHideBoard later finds it with
            // GameObject.Find by that name.
            GameObject newBox = new GameObject(planetLocal.planetName);
            newBox.transform.SetParent(gameObject.transform);
            planetBoxes.Add(newBox);

            #endregion

            // Example: the first planet (k 0) is shifted 25 units right and the second 50, so each
            // 25-unit map gets its own strip.
            float order = (k + 1) * regionSize;

            #region Map Tile Control

            foreach (WorldTile tileLocal in planetLocal.tileMap)
            {
                GameObject newTile = Instantiate(blankTile);

                newTile.transform.SetParent(planetBoxes[k].transform);

                #region Positioning
                newTile.GetComponent<TileScripting>().assignedTile = tileLocal;
                // Reposition leaves z at 0; the next line adds the planet's x shift and keeps
                // tiles at depth 0.
                Reposition(newTile, tileLocal.address);
                newTile.transform.position = new Vector3(newTile.transform.position.x + order, newTile.transform.position.y, 0);
                #endregion

                // Tiles stay hidden until ShowHideBoard enables this planet.
                newTile.GetComponent<SpriteRenderer>().enabled = false;

                // The name is the final world position, e.g. "25.32, 0.64" for a tile at (0.32,
                // 0.64) on the first planet.
                newTile.name = "" + newTile.transform.position.x + ", " + newTile.transform.position.y;

                newTile.SetActive(true);
            }

            #endregion

            #region Settlement Instantiation

            foreach (Settlement settLocal in planetLocal.settlements)
            {
                GameObject newSettlement = Instantiate(prototypeSettlement);

                #region Data Linking

                // Both the display component and the behaviour component are pointed at this
                // settlement's data.
                newSettlement.GetComponent<SettlementMono>().assignedSettlement = settLocal;
                newSettlement.GetComponent<SettlementBrain>().assignedSettlement = settLocal;

                #endregion

                newSettlement.transform.SetParent(planetBoxes[k].transform);

                #region Positioning
                // The location is read back through the just-linked components. A z of -0.1 places
                // settlements slightly nearer the camera than tiles at z 0.
                Reposition(newSettlement, newSettlement.SettlementControl().Settlement().location);
                newSettlement.transform.position = new Vector3(newSettlement.transform.position.x + order, newSettlement.transform.position.y, -0.1f);
                #endregion

                newSettlement.GetComponent<SpriteRenderer>().enabled = false;

                newSettlement.name = settLocal.settlementName;
                newSettlement.SetActive(true);

                Debug.Log("Finished setting up " + settLocal.settlementName);
            }

            #endregion
        }

        #region Assigning game objects to parties and factions

        // Every party of every subfaction under the Great Faction entry is spawned. Only the party
        // whose name matches the player party's is spawned as the player's.
        foreach (Subfaction subfaction in Master.staticMaster.campaignMaster.factionsDict["Great Faction"].subfactions.Values)
        {
            foreach (CampaignParty party in subfaction.armies.Values)
            {
                if (party.partyName != Master.staticMaster.campaignMaster.playerParty.partyName)
                {
                    party.InstantiateSelf(false);
                }
                else
                {
                    party.InstantiateSelf(true);
                }
            }
        }
        #endregion

        // This runs after all parties exist, since it finds and destroys their GameObjects by
        // party name.
        PrototypeCleanCombat();
    }

    /// <summary>
    /// Settles the player's last encounter. Casualties are calculated while every involved party is
    /// still listed. Then each party except the one named Your Party is announced as defeated,
    /// killed and has its GameObject removed, and finally the player's fight is cleared.
    /// </summary>
    public void PrototypeCleanCombat()
    {
        #region Clean up combat
        Debug.Log("Calling prototype clean combat...");

        string temp = string.Join(", ", SceneControl.playerEncounter.involvedArmies.Keys);

        Debug.Log("Involved parties: " + temp);
        Encounter.CalcCasualties();
        foreach (CampaignParty item in SceneControl.playerEncounter.involvedArmies.Values)
        {
            Debug.Log("Iterating through list...");
            if (item.partyName != "Your Party") // Clean prototype army
            {
                Debug.Log("Clearing from list: " + item.partyName);
                Common.FireArmyDefeatedFlare(item.partyName);
                item.Die();
                // Gone at once, before the map's first physics step could bump the player into it.
                DestroyImmediate(GameObject.Find(item.partyName));
            }
        }
        Encounter.ClearPlayerFight();
        #endregion
    }
    #endregion

    #region Board Management
    /// <summary>
    /// Finds the planet box by name and sets the SpriteRenderer of each direct child, tiles and
    /// settlements alike, to onOff; every child needs a SpriteRenderer.
    /// </summary>
    public void ShowHideBoard(string planetName, bool onOff)
    {
        Debug.Log("Board control searching index for planet " + planetName);
        GameObject planetOrigin = GameObject.Find(planetName);
        ushort boxValue = (ushort)planetBoxes.IndexOf(planetOrigin);

        Debug.Log(string.Format("Planet resides at index {0}, setting rendering to {1}...", boxValue, onOff));

        #region Set Enabled or Disabled
        for (ushort k = 0; k < planetBoxes[boxValue].transform.childCount; k++)
        {
            planetBoxes[boxValue].transform.GetChild(k).gameObject.GetComponent<SpriteRenderer>().enabled = onOff;
        }
        #endregion
        Debug.Log(string.Format("Renderers finished set to {0}", onOff));
    }
    public void ToggleActive(bool onOff)
    {
        // Acts on whichever planet Master currently holds as active.
        ShowHideBoard(Master.staticMaster.campaignMaster.activePlanet.planetName, onOff);
    }
    public Sprite GetImage(short spriteIndex)
    {
        // spriteIndex must lie within mapImages.
        return mapImages[spriteIndex];
    }
    #endregion

    #region Universe Creation
    /// <summary>
    /// Rolls a system: a name, a planet count between planetMin and planetMax as Common.Roll gives
    /// it, and one letter set, Hebrew or Greek by coin flip. The letter set is shared by all its
    /// planets so their suffixes match. Planets are stored under their names, so Dictionary.Add
    /// throws if two get the same one. The finished system is saved under slot 0.
    /// </summary>
    public static SolarSystem SystemGenesis()
    {
        SolarSystem outgoingSystem = new SolarSystem
        {
            systemName = NameGenerator.GetName(NameGenerator.NameType.system)
        };

        buildingSystemName = outgoingSystem.systemName;

        ushort planetCount = (ushort)Common.Roll(planetMin, planetMax);
        NameGenerator.LetterType exclusiveAlign = NameGenerator.LetterType.hebrew;
        if (Common.CoinFlip())
        {
            exclusiveAlign = NameGenerator.LetterType.greek;
        }
        for (ushort k = 0; k < planetCount; k++)
        {
            Planet newPlanet = PlanetGenesis(k, buildingSystemName, exclusiveAlign);
            outgoingSystem.planetsList.Add(newPlanet.planetName, newPlanet);
        }
        Master.staticMaster.dataStream.SaveSolar(0, outgoingSystem);

        return outgoingSystem;
    }
    /// <summary>
    /// A planet is named after its system plus a letter for its index, and placed at rolls divided
    /// by four; a roll of 40 gives 10. Initialize runs before the tile map is attached, then the
    /// planet is saved in slot 0.
    /// </summary>
    public static Planet PlanetGenesis(ushort planetNumber, string name, NameGenerator.LetterType letterSet)
    {
        Planet newPlanet = new Planet {
            planetName = name + " " + NameGenerator.GetLetterModifier(planetNumber, letterSet),
            planetLoc = new Address(Common.Roll(1, 100) / 4f, Common.Roll(1, 100) / 4f)
        };
        newPlanet.Initialize();
        newPlanet.tileMap = PlanetMapGenesis();

        Master.staticMaster.dataStream.SavePlanet(0, newPlanet);
        return newPlanet;
    }
    public static List<WorldTile> PlanetMapGenesis()
    {
        // Random offsets into the noise field give each planet a different map. Two noise fields
        // at different scales are sampled for each tile.
        float startLvlX = UnityEngine.Random.Range(0.0f, 1000.0f);
        float startElevX = UnityEngine.Random.Range(0.0f, 1000.0f);
        float levelMod = 10f, elevationMod = 7f;

        // Create List
        List<WorldTile> newMap = new List<WorldTile>();
        // Stepping 0.32 while below 25 gives about 79 positions per axis (0, 0.32 … 24.96), so
        // roughly 6,241 tiles per planet; float steps accumulate, so the exact count rests on
        // rounding.
        for (float stepX = 0; stepX < regionSize; stepX += pixelSteps)
        {
            for (float stepY = 0; stepY < regionSize; stepY += pixelSteps)
            {
                #region Rough Calcs
                float levelCalcX = (stepX + startLvlX) / levelMod;
                float levelCalcY = (stepY + startLvlX) / levelMod;
                float levelRaw = Mathf.PerlinNoise(levelCalcX, levelCalcY);

                float elevCalcX = (stepX + startElevX) / elevationMod;
                float elevCalcY = (stepY + startElevX) / elevationMod;
                // Perlin output of about 0 to 1 is scaled by 100, and the cast below truncates it:
                // 0.637 becomes elevation 63.
                float elevRaw = Mathf.PerlinNoise(elevCalcX, elevCalcY) * 100;

                ushort elevation = (ushort)elevRaw;
                #endregion

                WorldTile newTile = new WorldTile
                {
                    address = new Address(stepX, stepY),
                    elevation = elevation
                };

                newMap.Add(newTile);
            }
        }

        return newMap;
    }
    #endregion

    #region Positioning
    /// <summary>
    /// Both overloads keep only x and y of the world position.
    /// </summary>
    public static Address AddressFromVector(GameObject hither)
    {
        return new Address(hither.transform.position);
    }
    public static Address AddressFromVector(Vector3 unityCoords)
    {
        return new Address(unityCoords.x, unityCoords.y);
    }

    public static Vector3 VectorFromAddress(Address serializedPos)
    {
        return new Vector3(serializedPos.x, serializedPos.y, 0);
    }
    /// <summary>
    /// Casting to Vector2 drops z, so the object lands at depth 0.
    /// </summary>
    private static void Reposition(GameObject thingy, Address serializedPos)
    {
        Vector2 temp = (Vector2)VectorFromAddress(serializedPos);

        thingy.transform.position = temp;
    }
    /// <summary>
    /// Unlike Reposition, this places the object at the shared token rendering depth.
    /// </summary>
    static void NewReposition(GameObject thingy, Address serializedPos)
    {
        Vector3 temp = VectorFromAddress(serializedPos);
        temp.z = Common.tokenRenderingLayer;

        thingy.transform.position = temp;
    }

    /// <summary>
    /// Multiplies the address by inputBuffer × 25 × 0.32, i.e. inputBuffer × 8; buffer 2 moves
    /// address (1, 3) to (16, 48) at depth 0.
    /// </summary>
    void BufferedReposition(GameObject thingy, Address serializedPos, ushort inputBuffer)
    {
        float offset = inputBuffer * regionSize * pixelSteps;

        thingy.transform.position = (Vector2)VectorFromAddress(serializedPos) * offset;
    }
    #endregion

    /// <summary>
    /// Spawns the player's campaign token and stores it as Master's playerTokenTrue. It links a new
    /// PartyMono to the saved player party and places the token at the player party's location at
    /// token depth. The name PlayerPlanetObject is what MapBumpScript checks to tell a player bump
    /// from others.
    /// </summary>
    public static GameObject ReassemblePlayerToken()
    {
        Master.staticMaster.playerTokenTrue = Instantiate(Master.staticMaster.playerTokenPrefab);
        GameObject tempToken = Master.staticMaster.playerTokenTrue;

        PartyMono mono = tempToken.AddComponent<PartyMono>();
        mono.campaignParty = Master.staticMaster.saveFile.campaignMaster.playerParty;

        Vector3 temp = VectorFromAddress(Master.staticMaster.campaignMaster.playerParty.location);
        temp.z = Common.tokenRenderingLayer;

        tempToken.transform.position = temp;

        tempToken.name = "PlayerPlanetObject";
        tempToken.SetActive(true);

        return tempToken;
    }
}
