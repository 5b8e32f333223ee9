/*
 * Sets up and runs one tactical battle. Awake keeps the first BattleMaster in the static
 * staticBattleMaster. Start then adds a default objective, spawns and arms the player token near
 * the bottom middle of the map, spawns the enemy squad of the current encounter near the top, and
 * turns on the combat UI. Each physics step checks for victory, defeat or flight and hands control
 * to SceneControl once any holds. The static BuildBullet, BuildGrenade and BuildBeam spawn
 * projectiles from the prefab lists of that singleton, so they depend on Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//this script needs to:
//build the tactical battle

//spawn player
//spawn enemies
public class BattleMaster : MonoBehaviour
{

    /// <summary>
    /// Static so other scripts can reach the player's token; it stays null until BuildHero assigns
    /// it.
    /// </summary>
    public static GameObject playerBattleToken;
    /// <summary>
    /// Only objectives[0] is read, for kills and player defeat, and DebugBattleInit adds it in
    /// Start before any FixedUpdate runs.
    /// </summary>
    public List<TactObjective> objectives = new List<TactObjective>();
    public Dictionary<string, CombatFaction> battlefieldFactions = new Dictionary<string, CombatFaction>();
    /// <summary>
    /// Maps each hostile spawned by SpawnHostiles to the squad position it was built from.
    /// </summary>
    public Dictionary<GameObject, SquadPosition> troopers = new Dictionary<GameObject, SquadPosition>();
    /// <summary>
    /// Index 0 is the "small solid" round prefab and index 1 the grenade prefab.
    /// </summary>
    public List<GameObject> bullets = new List<GameObject>();
    public List<GameObject> casings = new List<GameObject>();
    public List<GameObject> beamEffects = new List<GameObject>();
    public List<GameObject> vehicles = new List<GameObject>();
    public List<GameObject> coverObjects = new List<GameObject>();

    public GameObject debugHostilePrefab;
    public GameObject radar;
    /// <summary>
    /// The static builders read bullets and beamEffects through this reference rather than through
    /// an instance.
    /// </summary>
    public static BattleMaster staticBattleMaster;

    public bool FactionBuildBandaidBool;

    public GameObject playerPrefab;
    public GameObject combatUI;
    public HealthBar lifeDisplay;

    public GameObject combatCamera;
    public GameObject battleField;
        
        
    void Awake()
    {
        Debug.Log("BattleMaster waking, establishing singleton pattern...");
        // A later BattleMaster destroys its own GameObject, so only the first one is ever stored
        // here.
        if(staticBattleMaster == null)
            {
                Debug.Log("No static detected, assigning staticBattleMaster");
                staticBattleMaster = this;
            }
            else
            {
                Debug.Log("BattleMaster static found, destroying unnecessary BattleMaster");
                Destroy(this.gameObject);
            }

    }
    void Start()
    {
        Debug.Log("Battle Master starting");

        DebugBattleInit();
        BuildHero();
        SpawnHostiles();
        combatUI.SetActive(true);
        // Restores normal speed; FixedUpdate, and with it CalcWinLose, does not run while
        // timeScale is zero.
        Time.timeScale = 1;
    }

    void FixedUpdate()
    {
        CalcWinLose();
    }

    void DebugBattleInit()
    {
        staticBattleMaster.objectives.Add(new TactObjective());//off a default objective
    }

    void SetCamera()
    {
        combatCamera.Activate();
    }

    void BuildHero()
    {
       Debug.Log("Building hero function");
        // mapSize is a ushort, so mapSize/2 is integer division: with 25 the hero spawns at (12,
        // 2), and its z of -1 is below the tiles' 3 and the cover's 2.
        ushort mapSize = battleField.GetComponent<Battlefield>().mapSize;
        Vector3 heroSpawn = new Vector3((mapSize/2),2,-1);
        playerBattleToken = Instantiate(playerPrefab,heroSpawn,new Quaternion());
        Master.staticMaster.playerTokenTrue = playerBattleToken;

        SetCamera();

        playerBattleToken.name = "Player";
        lifeDisplay.master = playerBattleToken;
        playerBattleToken.Control().actor.factionOwnerName = "player";
        playerBattleToken.Control().actor.name = Master.staticMaster.campaignMaster.playerCharacter.name;
        
        Loadout gear = Master.staticMaster.campaignMaster.playerCharacter.combatGear;
        // The gear comes from the campaign character and is fitted before the token is activated.
        playerBattleToken.Control().ArmTrooper(gear);

        //enable minimap if sensors equipped
        bool hasRadar = gear.supportEquip[0].equipName == "Comms Pack";
        // Reads supportEquip[0] unchecked, so the loadout needs at least one support slot; the
        // radar shows only when that first slot is "Comms Pack".
        radar.SetActive(hasRadar);
        
        playerBattleToken.Activate();
    }

    /// <summary>
    /// This function extracts enemy squad and detail data from the campaign scene, 
    /// and spawns the corresponding hostile characters
    /// </summary>
    void SpawnHostiles(){
        Debug.Log("Collecting data...");
        Roster playerObjRoster = new Roster();
        Roster enemyObjRoster = new Roster();
        Squad playerSquad = new Squad();

        Debug.Log("Iterating through squads in the roster");
        // The last non-player party found wins; if none exist, no one is spawned.
        foreach(CampaignParty party in SceneControl.playerEncounter.involvedArmies.Values)
        {
            if(party.partyName != "Your Party")
            {
                // Parties not named "Your Party" count as enemy; each match overwrites the
                // previous one.
                enemyObjRoster = party.squadsList;
            }
        }

        // An empty roster ends the method, so the battle starts with no hostiles.
        if (enemyObjRoster.squads.Count == 0)
        {
            return;
        }
        Squad enemySquad = enemyObjRoster.squads[0];

        Debug.Log("Fighting " + enemySquad.squadName);//enemy squad is always 0

        float gap = 1.28f;
        ushort mapSize = battleField.GetComponent<Battlefield>().mapSize;
        // With mapSize 25 the first trooper stands at (12, 23, -1), the far side from the hero.
        Vector3 enemySpawnLocale = new Vector3((mapSize/2),(mapSize - 2),-1);//enemies are farther from the players
        //the weird -1 hack prevents clipping errors
        Debug.Log("Starting trooper spawn loop");
        // Both branches set the same x, so slot j lands at 12 + 1.28*j: slots 0, 1 and 2 sit at
        // 12, 13.28 and 14.56 in one row running right.
        for(byte j = 0; j < enemySquad.positions.Count; j++)
        {

            if (j % 2 == 0)
            {
                enemySpawnLocale.x = ((mapSize/2) + (gap*j));
            }
            else {
                enemySpawnLocale.x = ((mapSize/2) + (gap*j));
            }


            GameObject hostile = Instantiate(debugHostilePrefab,enemySpawnLocale,new Quaternion()); 

            Debug.Log(string.Format("Spawning at slot {0}",j));
            Loadout selectTrooperGear = enemySquad.positions[j].trooperLoadout;
            Debug.Log("Grabbing guns, is " + selectTrooperGear.loadoutName);
            hostile.gameObject.Control().ArmTrooper(selectTrooperGear);
            hostile.gameObject.Control().actor.name = "Pirate " + enemySquad.positions[j].positionName;

            hostile.gameObject.name = hostile.gameObject.Control().actor.name;
            // This owner name sets hostiles apart from the "player" owner given in BuildHero.
            hostile.Control().actor.factionOwnerName = "enemyFaction";

            troopers.Add(hostile, enemySquad.positions[j]);
            hostile.Activate();

        }

    }

    void CalcWinLose()
    {
        DebugCalcWinLose();
    }

    void DebugCalcWinLose()//debug version is temporary to test battle and scene passing
    {
    // Codes: 1 all kills scored, 2 player defeated, 3 player fled. Later checks overwrite earlier
    // ones, so flight outranks defeat and defeat outranks victory; any nonzero value triggers
    // exit, and the value is not passed on.
    ushort result = 0;


    ushort enemySquadMaxSize = 0;
    foreach(CampaignParty party in SceneControl.playerEncounter.involvedArmies.Values)
        {
            if(party.partyName != "Your Party")
            {
                // Sums the squads[0] size of every non-player party, and the kill target is that
                // total.
                enemySquadMaxSize += (ushort)party.squadsList.squads[0].positions.Count;
            }
        }//total size of enemy squad is calculated by tallying the enemy party's primary squad size

    if (objectives[0].kills >= enemySquadMaxSize)
    {
        result = 1;
    }

    if (objectives[0].playerDefeated)
    {
        result = 2;
    }

    if (FledCombat())
    {
        result = 3;
    }

    if (result > 0)
    {
        // Runs on every physics step for as long as a result holds.
        SceneControl.PrepareExitCombat();
    }
    
    }

    bool FledCombat()
    {
        // Flight means leaving a circle about the map centre wider than the map's corners: with 25
        // the half-diagonal is sqrt(1250)/2 ≈ 17.68, so the limit is ≈ 19.68.
        float edgeMargin = 2f;
        float mapSize = this.battleField.GetComponent<Battlefield>().mapSize;
        float halfDiagonal = Mathf.Sqrt(Mathf.Pow(mapSize, 2) + Mathf.Pow(mapSize, 2));
        halfDiagonal = halfDiagonal / 2;
        // The centre uses float halves (12.5, 12.5). A player at (12.5, -5) is 17.5 away, still
        // inside, so walking off a side counts only once past the circle.
        if (Common.ReportDistance(playerBattleToken.transform.position, new Vector2(mapSize/2, mapSize/2)) >= halfDiagonal + edgeMargin)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the projectile by the weapon's bulletReference string; any other value spawns
    /// nothing.
    /// </summary>
    public static void BuildBullet(Weapon originWeapon, GameObject shooter)
    {
        Debug.Log("Building bullet");
        string bulletReference = originWeapon.bulletReference;
        switch (bulletReference)
        {
            case "frag grenade":
                BuildGrenade(originWeapon, shooter);
                break;
           

            case "small solid":
                Debug.Log("Firing small solid round");
                // Spread turns the aim by up to offset radians either way.
                float offset = originWeapon.accuracy + originWeapon.currentRecoil;
                // Spread is accuracy plus current recoil in radians, turned into degrees around
                // the shooter's independentRotate: 0.05 + 0.05 gives up to about ±5.73°.
                Quaternion newQuat = shooter.Control().independentRotate * Quaternion.Euler(0, 0, UnityEngine.Random.Range(-offset,offset) * Mathf.Rad2Deg);
                GameObject newBullet = Instantiate(staticBattleMaster.bullets[0], shooter.transform.position, newQuat);
                newBullet.GetComponent<Unguided>().shooter = shooter.GetComponent<MonoControl>().actor; 
                // hostWeapon is the shooter actor's primaryWeapon, not originWeapon.
                newBullet.GetComponent<Unguided>().hostWeapon = newBullet.GetComponent<Unguided>().shooter.primaryWeapon;
                // The round ignores the shooter's first child collider and the sprite collider of
                // each cover object it uses, so it can leave from inside them.
                Physics2D.IgnoreCollision(newBullet.GetComponent<Collider2D>(), shooter.gameObject.transform.GetChild(0).gameObject.GetComponent<Collider2D>());
                if (shooter.Control().coverObjects.Count > 0)
                {
                    Debug.Log("Shooter is using cover");
                    for (byte j = 0; j < shooter.gameObject.Control().coverObjects.Count; j++)
                    {
                        Physics2D.IgnoreCollision(newBullet.GetComponent<Collider2D>(), shooter.gameObject.Control().coverObjects[j].Control().sprite.GetComponent<Collider2D>());
                    }
                }

                Debug.Log("Sending!");
                // Activated last, once the shooter, weapon and ignored collisions are set.
                newBullet.SetActive(true);

                break;

            default:
                break;
        }
      
    }

    /// <summary>
    /// Same steps as the "small solid" case, but spawns bullets[1].
    /// </summary>
    static void BuildGrenade(Weapon originWeapon, GameObject shooter)
    {
        Debug.Log("Firing a grenade");
        float offset = originWeapon.accuracy + originWeapon.currentRecoil;
        Quaternion newQuat = shooter.Control().independentRotate * Quaternion.Euler(0, 0, UnityEngine.Random.Range(-offset,offset) * Mathf.Rad2Deg);
        GameObject newBullet = Instantiate(staticBattleMaster.bullets[1], shooter.transform.position, newQuat);
        newBullet.GetComponent<Unguided>().shooter = shooter.GetComponent<MonoControl>().actor; 
        newBullet.GetComponent<Unguided>().hostWeapon = newBullet.GetComponent<Unguided>().shooter.primaryWeapon;
        Physics2D.IgnoreCollision(newBullet.GetComponent<Collider2D>(), shooter.gameObject.transform.GetChild(0).gameObject.GetComponent<Collider2D>());
        if (shooter.Control().coverObjects.Count > 0)
        {
            Debug.Log("Shooter is using cover");
            for (byte j = 0; j < shooter.gameObject.Control().coverObjects.Count; j++)
            {
                Physics2D.IgnoreCollision(newBullet.GetComponent<Collider2D>(), shooter.gameObject.Control().coverObjects[j].Control().sprite.GetComponent<Collider2D>());
            }
        }

        Debug.Log("Sending!");
        newBullet.SetActive(true);
    }

    /// <summary>
    /// Only "infantry beam" spawns beamEffects[0], at the prefab's own position; shooter is not
    /// read.
    /// </summary>
    public static void BuildBeam(Weapon originWeapon, GameObject shooter)
    {
        Debug.Log("Firing beam");

        switch (originWeapon.bulletReference)
        {
            case "infantry beam":
            Instantiate(staticBattleMaster.beamEffects[0]);
            break;
            default:
            break;
        }

    }

    /// <summary>
    /// Spawns one vehicle and one cover piece and gives each an actor taken from Indexes by key,
    /// with its owner name set.
    /// </summary>
    void DebugInstantiateStuff()
    {
        GameObject vehicle = Instantiate(vehicles[0]);
        vehicle.Control().actor = Indexes.charactersIndex["truck"];
        vehicle.Control().actor.factionOwnerName = "enemyFaction";
        vehicle.Activate();
        //assign a vehicle actor to that gameobject - reuse existing one for convenience
        
        GameObject cover = Instantiate(coverObjects[0]);
        cover.Control().actor = Indexes.coverObjects["debug wall"]; 
        cover.Control().actor.factionOwnerName = "alwaysHit";
        cover.Activate();
    }

    /// <summary>
    /// Returns distance from the map centre plus the half-diagonal, so at the centre of a 25 map it
    /// gives ≈ 17.68.
    /// </summary>
    float CenterDistance()
    {
        float mapSize = this.battleField.GetComponent<Battlefield>().mapSize;
        float halfDiagonal = Mathf.Sqrt(Mathf.Pow(mapSize, 2) + Mathf.Pow(mapSize, 2));
        halfDiagonal = halfDiagonal / 2;
        return Common.ReportDistance(playerBattleToken.transform.position, new Vector2(mapSize/2, mapSize/2)) + halfDiagonal;
        
    }

}
