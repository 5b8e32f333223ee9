/*
 * Builds the space view of the active solar system. On Start it reads the system from Master and
 * makes one planet object per planet at its planetLoc, with a sprite chosen by archetype. It then
 * spawns the player ship and hides everything until ShowHideSolar is called with true. Planet
 * objects are named after their planet, which the space entry code uses as the planetsList key.
 */
using System.Collections.Generic;
using UnityEngine;

public class SolarHandler : MonoBehaviour
{
    #region Singleton
    public static SolarHandler staticSolarHandler;
    #endregion

    #region Variables
    SolarSystem localSystem;

    public List<Sprite> planetSprites = new List<Sprite>();
    public List<GameObject> spacePlanets = new List<GameObject>();

    public GameObject planetPrefab;
    public GameObject playerShipPrefab;
    public static GameObject playerShipTrue;
    #endregion

    #region Script Controls
    private void Awake()
    {
        if (staticSolarHandler == null)
        {
            staticSolarHandler = this;
        }
        else
        {
            // Only the duplicate component is removed, so the first handler stays the one used by
            // the static methods.
            Destroy(this);
        }
    }

    void Start()
    {
        // Order matters: InstantiateSolar reads localSystem set by LoadSolar, and ShowHideSolar
        // needs playerShipTrue from SpawnPlayerToken.
        LoadSolar();
        InstantiateSolar();
        SpawnPlayerToken();

        ShowHideSolar(false);
    }

    public void InstantiateSolar()
    {
        Debug.Log("Setting up planets...");
        foreach (Planet item in localSystem.planetsList.Values)
        {
            GameObject tempPlanet = Instantiate(planetPrefab);

            // Only the address's x and y are used, at depth 0.
            tempPlanet.transform.position = BoardControl.VectorFromAddress(item.planetLoc);
            tempPlanet.GetComponent<PlanetMono>().assignedPlanet = item;
            AssignSprite(tempPlanet.GetComponent<PlanetMono>());

            tempPlanet.name = item.planetName;

            spacePlanets.Add(tempPlanet);
            tempPlanet.Activate();
        }
    }

    void LoadSolar()
    {
        Debug.Log("Solar handler loading solar system...");
        localSystem = Master.staticMaster.campaignMaster.activeSystem;
        Debug.Log("Loaded " + localSystem.systemName);
    }

    void AssignSprite(PlanetMono planetIn)
    {
        Planet.PlanetArchetype planetType = planetIn.assignedPlanet.archetype;

        SpriteRenderer spRndr = planetIn.gameObject.GetComponent<SpriteRenderer>();

        // planetSprites needs at least five entries; an archetype outside the five listed falls
        // back to the barren rock sprite at index 1.
        switch (planetType)
        {
            case Planet.PlanetArchetype.garden:
                spRndr.sprite = planetSprites[0];
                break;
            case Planet.PlanetArchetype.barrenRock:
                spRndr.sprite = planetSprites[1];
                break;
            case Planet.PlanetArchetype.toxic:
                spRndr.sprite = planetSprites[2];
                break;
            case Planet.PlanetArchetype.radioactive:
                spRndr.sprite = planetSprites[3];
                break;
            case Planet.PlanetArchetype.volcanic:
                spRndr.sprite = planetSprites[4];
                break;
            default:
                spRndr.sprite = planetSprites[1];
                break;
        }
    }

    void SpawnPlayerToken()
    {
        playerShipTrue = Instantiate(playerShipPrefab);
    }
    #endregion

    #region Space Management
    /// <summary>
    /// Static, so it works through the singleton; the ship is shown or hidden along with the planet
    /// renderers.
    /// </summary>
    public static void ShowHideSolar(bool onOff)
    {
        Debug.Log(string.Format("Setting solar sprite renderers to {0}", onOff));
        #region Set Enabled or Disabled
        for (ushort k = 0; k < staticSolarHandler.spacePlanets.Count; k++)
        {
            staticSolarHandler.spacePlanets[k].GetComponent<SpriteRenderer>().enabled = onOff;
        }
        if (!onOff)
        {
            playerShipTrue.SetActive(false);
        }
        else
        {
            playerShipTrue.SetActive(true);
        }
        #endregion
        Debug.Log(string.Format("Planet scene renderers finished set to {0}", onOff));
    }
    #endregion
}
