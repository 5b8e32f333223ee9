/*
 * Persistent singleton that moves the game between scenes and scales. Awake keeps the first
 * instance across loads and destroys any later copy. Backquote switches between PlanetMap and
 * CombatScene. Z calls SceneControlLogic, which switches between planet and space inside the
 * planet map by showing the board and player token or the solar view and ship. Entering combat
 * runs TempSave first, which fires the serialize flare so components write their live state into
 * data before the campaign is saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using static CampaignMaster;
using static Common;
using static Master;

public class SceneControl : MonoBehaviour
{
  //Singleton pattern
  public static SceneControl sceneShifting;
  public Encounter debugEncounter = playerEncounter;
  public static Encounter playerEncounter = new Encounter();

  /// <summary>
  /// Default player position in world units, placed just in front of depth zero.
  /// </summary>
  public static Vector3 playerPosition = new Vector3(16f, 16f, -0.01f);

  void Awake()
  {
    if (sceneShifting == null)
    {
      sceneShifting = this;
      DontDestroyOnLoad(this);
    }
    else
    {
      // Removes the whole duplicate GameObject, so one instance survives scene changes.
      Destroy(this.gameObject);
    }
  }

  // Update is called once per frame
  void Update()
  {
    ScanDebugKeys();
  }

  void ScanDebugKeys()
  {
    if (Input.GetKeyDown(KeyCode.BackQuote))
    {
      if (Master.GetScale() == GameScale.Planet)
      {
        // Saves before loading, while the planet scene's objects can still answer the serialize
        // flare.
        TempSave();
        SceneManager.LoadScene("CombatScene");
        // SceneManager.LoadScene finishes on the next frame, so the scale is already set when the
        // new scene's objects wake.
        Master.SetScale(GameScale.Combat);
      }
      else
      {
        SceneManager.LoadScene("PlanetMap");
        Master.SetScale(GameScale.Planet);
      }
    }

    if (Input.GetKeyDown(KeyCode.Z))
    {
      SceneControlLogic();
    }
  }

  public static void LoadGameRequest()
  {
    // Time is halted while the campaign loads, then restored; the scene switch itself completes a
    // frame later.
    Time.timeScale = 0f;
    SceneFadeEffect();
    staticMaster.dataStream.LoadCampaign();
    SceneManager.LoadScene("PlanetMap");
    Time.timeScale = 1f;
  }

  static void SceneFadeEffect()
  {
  }

  public static void PrepareEnterCombat(string sceneName)
  {
    Debug.Log("Scene preparing to shift: " + sceneName);
    if (sceneName == "PlanetMap")
    {
      Master.SetScale(GameScale.Planet);
    }
    else if (sceneName == "CombatScene")
    {
      TempSave();

      Debug.Log("Transitioning to combat scene");
      Master.SetScale(GameScale.Combat);
    }
    else
    {
      // An unknown name is logged, but LoadScene is still called with it.
      Debug.LogError("SceneHandler::Request load: No such scene! " + sceneName);
    }

    SceneManager.LoadScene(sceneName);
  }

  public static void PrepareExitCombat()
  {
    SceneManager.LoadScene("PlanetMap");
  }

  /// <summary>
  /// Broadcasts serialization and writes the campaign to the current save file
  /// </summary>
  static void TempSave()
  {
    Common.FireSerializeFlare();
    // Always writes slot 0 of the current save file.
    staticMaster.dataStream.Save(0, staticMaster.saveFile);
  }


  public static void SceneControlLogic()
  {
    if (Master.GetScale() == GameScale.Planet)
    {
      // Takes the ship's start point from the active planet's board location before the view
      // switches.
      Vector3 shipPosition = BoardControl.VectorFromAddress(staticMaster.campaignMaster.activePlanet.planetLoc);
      Master.SetScale(GameScale.Space);
      SceneFadeEffect();
      SolarHandler.ShowHideSolar(true);
      FireRenderingPlanetFlare("Space");
      BoardControl.staticBoardControl.ToggleActive(false);
      staticMaster.playerTokenTrue.SetActive(false);
      // "space" marks the player party as off planet while the ship is shown.
      staticMaster.campaignMaster.playerParty.hostPlanet = "space";

      SolarHandler.playerShipTrue.transform.position = shipPosition;
      // Moves the ship one unit toward the camera so it draws in front of the solar view.
      SolarHandler.playerShipTrue.transform.Translate(0f, 0f, -1f);
      SolarHandler.playerShipTrue.SetActive(true);
    }
    else if (Master.GetScale() == GameScale.Space)
    {
      Master.SetScale(GameScale.Planet);
      SceneFadeEffect();
      SolarHandler.ShowHideSolar(false);
      BoardControl.staticBoardControl.ToggleActive(true);
      staticMaster.playerTokenTrue.SetActive(true);
      staticMaster.campaignMaster.playerParty.hostPlanet = staticMaster.campaignMaster.activePlanet.planetName;
      // After the token is back and on the planet, so the flare shows it again.
      FireRenderingPlanetFlare(staticMaster.campaignMaster.activePlanet.planetName);
      SolarHandler.playerShipTrue.SetActive(false);

      // Centres the token in a region, then shifts it right by (planet index + 1) regions in
      // planetsList value order. For example, with a region size of 32 and the active planet at
      // index 1: 16 + 64 gives x = 80. If the name is not found, FindIndex returns -1, the offset
      // is 0, and the token lands in the first region.
      Vector3 regionMove = new Vector3(BoardControl.regionSize / 2, BoardControl.regionSize / 2, Common.tokenRenderingLayer);
      List<Planet> planetsSorted = new List<Planet>(staticMaster.campaignMaster.activeSystem.planetsList.Values);
      float offset = (planetsSorted.FindIndex(planet => planet.planetName == staticMaster.campaignMaster.activePlanet.planetName) + 1) * BoardControl.regionSize;
      regionMove.x += offset;

      staticMaster.playerTokenTrue.gameObject.transform.position = regionMove;
    }
  }
}
