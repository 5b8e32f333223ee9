/*
 * Links a scene object to its CombatEntity: it tracks turret aim, removes the object when current
 * hp reaches zero, and drops dead objects from its cover list on the died broadcast. It also arms
 * a trooper from a loadout. Initialize switches the actor to a vehicle interact point when a
 * VehicleMono is attached.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonoControl : MonoBehaviour {

    public GameObject sprite;

    public CombatEntity actor = new CombatEntity();

    public List<GameObject> coverObjects = new List<GameObject>();

    public GameObject interactObject;
    public GameObject carriedObject;

    public Quaternion independentRotate;

    private void Start()
    {
    }

    void Update() {
        if (actor.archetype == CombatEntity.EntityArchetype.Turret)
        {
            independentRotate = gameObject.transform.GetChild(0).rotation;
        }

        DebugCheckDead();
    }

    void OnEnable()
    {
        Common.ObjectDiedBroadcast += SomethingDied;
    }

    void OnDisable()
    {
        Common.ObjectDiedBroadcast -= SomethingDied;
    }

    public void Initialize()
    {
        if (actor.vehicleStuff == null && gameObject.GetComponent<VehicleMono>() != null)
        {
            actor.vehicleStuff = gameObject.GetComponent<VehicleMono>();
            actor.archetype = CombatEntity.EntityArchetype.VehicleInteractPoint;
        }
    }

    void DebugCheckDead()
    {
        // The Player object is deactivated instead of destroyed and flags defeat on objectives[0];
        // others broadcast their death first, so listeners can still see the object.
        if (actor.hp[0] <= 0)
        {
            if(gameObject.name == "Player")
            {
                BattleMaster.staticBattleMaster.objectives[0].playerDefeated = true;

                gameObject.SetActive(false); //make better later, but this is compatable enough...

                return;
            }

            Common.FireObjectDiedFlare(gameObject);
            // Destroy takes effect after the current Update, so the kill count below still runs.
            Destroy(gameObject); //KILL IT WITH FIIIIIRE!!!

            if(actor.factionOwnerName == "enemyFaction")
            {
                DebugKillCount();
            }
        }


    }

    void DebugKillCount()
    {
        BattleMaster.staticBattleMaster.objectives[0].kills += 1;
    }

    private void SomethingDied(GameObject deadObject)
    {
        if (coverObjects.Contains(deadObject))
        {
            Common.TryRemove(deadObject, coverObjects);
        }
    }

    public void ArmTrooper(Loadout gearSet)
    {
        actor.gear = gearSet;
        actor.armor = gearSet.equippedArmor.Clone();
        actor.weaponsList.Add(gearSet.primaryWeapon.Clone());
        actor.weaponsList.Add(gearSet.secondaryWeapon.Clone());
        actor.Initialize();
        // Index 0 is the loadout's primary only if weaponsList was empty before this call.
        actor.primaryWeapon = actor.weaponsList[0];
    }
}
