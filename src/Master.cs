using UnityEngine;
using TMPro;

public class Master : MonoBehaviour
{
    #region Public References
    public CampaignMaster campaignMaster = new CampaignMaster();

    public GameObject battleMaster;
    public GameObject playerTokenPrefab;
    public GameObject playerTokenTrue;
    public GameObject mapCamera;
    public GameObject gui;
    public GameObject menu;

    public CombatEntity playerCharacter = new CombatEntity();
    public IO dataStream;
    public SaveData saveFile;

    public bool saveData = true;
    #endregion

    #region Common Data
    public static Master staticMaster;

    //Master logic/scale flag
    public GameScale currentScope;      //Current scale the game is running at, dependent on where the main character is

    bool pauseMenuRunning = false;

    //Kick out debug information to the consle log
    bool debugLogging = true;

    //Which slot to save and load data in
    ushort saveSlot = debugSaveSlot;

    //Debug assist values for simpler start to testing
    string debugSaveName = "debugcharactername";

    static ushort debugSaveSlot = 0;

    //Facilitate different levels of game while inside the base game
    public enum GameScale {Space, Planet, Combat};
    #endregion

    #region Work Jobs
    //Called first
    private void Awake()
    {
        #region Keep As Singleton
        // The first Master becomes staticMaster. A later one removes only this component and
        // returns before creating IO or loading, so the campaign is loaded or created once.
        if (staticMaster == null)
        {
            staticMaster = this;
        }
        else
        {
            Destroy(this);
            return;
        }
        #endregion

        //HAVE TO DO THIS EVERY TIME WE LOAD INTO Awake()
        dataStream = new IO();

        // Time stays frozen from here until the end of Start, after LocationLogic has built the
        // scene.
        Time.timeScale = 0;

        // Filled before the campaign is loaded or created, and before any Start runs.
        Indexes.BuildFightStuff();
        NameGenerator.SetNameLists();

        // A campaign file under the debug name is loaded; otherwise a new campaign is generated
        // and, if saveData is set, written.
        if (dataStream.CampaignExists(debugSaveName))
        {
            dataStream.LoadCampaign();
        }
        else
        {
            FileGenesis();
        }
    }

    //Need to run this once every start, within a Scale Flag determine what to start with
    private void Start()
    {
        LocationLogic();

        Time.timeScale = 1;
    }

    private void Update()
    {
    }
    #endregion

    #region Where Is Player Sub Method
    private void LocationLogic()
    {
        // currentScope holds one value, so at most one of these branches runs.
        if(currentScope == GameScale.Space)
        {
            //Check to see if we have a system stored up
            if(!dataStream.SystemExists(staticMaster.campaignMaster.GetSystemName()))
            {
                SolarHandler.staticSolarHandler.InstantiateSolar();
            }
            else
            {
                // LoadSystem needs activeSystem already set, because it reads its name. The stored
                // system then replaces activeSystem before InstantiateSolar builds it.
                dataStream.LoadSystem(debugSaveSlot, campaignMaster.activeSystem.systemName);
                SolarHandler.staticSolarHandler.InstantiateSolar();
            }

            gui.SetActive(true);
        }

        if(currentScope == GameScale.Planet)
        {
            //Do we have a planet stored up
            if(!dataStream.PlanetExists(campaignMaster.GetPlanetName()))
            {
                DebugBuildAllPlanetMaps();
            }
            else
            {
                // Needs activePlanet already set, because its name picks the file. The stored
                // planet then replaces it before the boards are built.
                dataStream.LoadPlanet(debugSaveSlot, staticMaster.campaignMaster.activePlanet.planetName);
                DebugBuildAllPlanetMaps();
            }

            gui.SetActive(true);
        }

        if(staticMaster.currentScope == GameScale.Combat)
        {
            // Combat only turns on battleMaster; gui keeps whatever state the scene gave it.
            staticMaster.battleMaster.SetActive(true);
        }
    }
    #endregion

    #region IO Methods
    //Shipping this out so I can call it on main menu if need be
    public void RequestFileGenesis()
    {
        // A new campaign with fresh name pools, as at a first start.
        campaignMaster = new CampaignMaster();
        NameGenerator.SetNameLists();
        FileGenesis();
    }

    private void FileGenesis()
    {
        //Generate new save filedata reference
        SaveData freshStart = new SaveData();

        //Create a game wide fleet reference to save callouts as, create new DataManager and pass this fleet information over
        campaignMaster.CampaignGenesis();

        //Set to the character name at all times, anchor the name now we are going to save file
        freshStart.fileName = campaignMaster.playerCharacter.name;

        //Experimental
        freshStart.campaignMaster = campaignMaster;

        //Wrire new fleet to save file data reference
        saveFile = freshStart;

        //Shove the saveData out to the selected Save slot, conduct IO operation
        if (saveData)
        {
            // The file is named after the character, and that name is checked at the next start.
            // With saveData false no file is written, so every start generates a new campaign.
            dataStream.Save(saveSlot, saveFile);
        }
    }
    #endregion

    #region Scale Control
    //Planet logic to assemble planet maps

    private void DebugBuildAllPlanetMaps()
    {
        BoardControl.staticBoardControl.BuildBoard();
        BoardControl.staticBoardControl.ShowHideBoard(campaignMaster.activePlanet.planetName, true);
    }
    #endregion

    #region Scale Broadcast
    public static void SetScale(GameScale scale)
    {
        // These static members need Awake to have set staticMaster first.
        staticMaster.currentScope = scale;
    }

    public static GameScale GetScale()
    {
        return staticMaster.currentScope;
    }

    /// <summary>
    /// Assigning Scale has no effect; SetScale is what changes currentScope.
    /// </summary>
    public static GameScale Scale
    {
        get
        {
            return staticMaster.currentScope;
        }

        set
        {
            //Nothing
        }
    }
    #endregion

    #region Menu
    /********************The Menu, old funky logic that is only here to link and go back to game */
    private void ActivateMenu()
    {
        pauseMenuRunning = false;
        // Game time stays stopped while the menu is open.
        Time.timeScale = 0;

        menu.Activate();
    }

    private void SetCamera()
    {
        // Find sees only active objects; without an active "PlayerPlanetObject" this line throws.
        Transform playerSpot = GameObject.Find("PlayerPlanetObject").gameObject.transform;

        mapCamera.transform.SetParent(playerSpot);
        // Follows the player's x and y and keeps the camera's z at -1.
        mapCamera.transform.position = new Vector3(playerSpot.position.x, playerSpot.position.y, -1);

        mapCamera.SetActive(true);
    }
    #endregion

    #region Debug Data Work
    //Debug-ish
    private void DebugSave()
    {
        SaveData dataSet = new SaveData();
        dataSet.campaignMaster = new CampaignMaster();

        dataSet.campaignMaster.playerSubfaction = new Subfaction();
        dataSet.campaignMaster.playerSubfaction.factionLeader = new NamedCharacter();

        dataSet.campaignMaster.playerParty = new CampaignParty();
        // The party leader is the same object as playerCharacter, not a copy.
        dataSet.campaignMaster.playerParty.partyLeader = dataSet.campaignMaster.playerCharacter;

        dataSet.campaignMaster.activeSystem = BoardControl.staticBoardControl.starSystem;

        staticMaster.saveFile = dataSet;

        dataStream.Save(saveSlot, staticMaster.saveFile);

        if(debugLogging)
        {
            UnityEngine.Debug.Log("Save file created");
        }
    }
    #endregion
}
