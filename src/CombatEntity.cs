/*
 * Serializable combat state for one unit: archetype, faction name, armor, weapons, loadout, hit
 * points and movement flags. Initialize must run after weaponsList and gear are set, and after
 * armor when gear adds durability. It takes the first weapon as primary, computes speed and
 * applies passive support gear. Incoming hits go through GetHit, which lets armor absorb damage
 * before hit points drop, and CheckDead reports when current hit points reach zero or below.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
//----------------------------------------------------------
//COMBAT ENTITY
//Rudimentary cut of the hyperdetailed "Avatar" concept. Should
//carry all the information necessary to generate objects that
//conform to the appropriate behavior when in combat
//---------------------------------------------------------
[Serializable]
public class CombatEntity
{
    public enum EntityArchetype { Infantry, Vehicle, Equipment, CoverObject, VehicleInteractPoint, Turret }
    // Archetype distinguishes between prefabs for vehicles and infantry.
    public EntityArchetype archetype;
    public string name;
    public string factionOwnerName;
    /// <summary>
    /// Read from Indexes when the object is constructed and fixed after that.
    /// </summary>
    public readonly float baseSpeed = Indexes.infantryBaseMoveSpeed;
    public float speedModifier;
    public float adjustedSpeed;
    public Armor armor;
    public ushort weaponSlot;
    public Weapon primaryWeapon;
    public bool sprinting;
    public bool aiming;
    public bool embarked;
    public Loadout gear;
    /// <summary>
    /// Index 0 is current hit points and index 1 the maximum; only index 0 changes in this class.
    /// </summary>
    public float[] hp = new float[] { 10, 10 };
    public List<Weapon> weaponsList = new List<Weapon>();
    public VehicleMono vehicleStuff;
    //-------------------------------------
    //PUBLIC METHODS
    //-------------------------------------
    //---------------------------------------------------------
    //INITIALIZE
    //---------------------------------------------------------
    public void Initialize()
    {
        primaryWeapon = weaponsList[0];
        CalcMoveSpeed();
        CalcPassiveGearEffects();
    }
    //---------------------------------------------------------
    //CALCULATE MOVE SPEED
    //Modify base move speed for base events
    //---------------------------------------------------------
    public float CalcMoveSpeed()
    {
        // Rebuilt from zero on each call, so toggling sprinting or aiming only needs another call.
        // With base 4 and armor penalty 1, sprinting gives 4 − 1 + 4 = 7, and aiming halves that
        // to 3.5.
        speedModifier = 0f;
        if (sprinting)
        {
            speedModifier += baseSpeed;
        }
        adjustedSpeed = baseSpeed - (armor != null ? armor.speedPenalty : 0) + speedModifier;
        if (aiming)
        {
            adjustedSpeed /= 2;
        }
        return adjustedSpeed;
    }

    //--------------------------------------------------------------------
    //GET HIT
    //--------------------------------------------------------------------
    public void GetHit(Weapon gun, CombatEntity shooter)
    {
        float damageTaken = CalcDamage(gun.damage);
        hp[0] -= damageTaken;
    }
    private float CalcDamage(float damageIn)
    {
        if (armor != null)
        {
            // Armor only absorbs while it has at least 1 durability; at 0.5, the full damage goes
            // straight to hit points.
            if (armor.durability[0] >= 1f)
            {
                return armor.TakeDamage(damageIn);
            }
            else
            {
                return damageIn;
            }
        }
        else
        {
            return damageIn;
        }
    }

    //--------------------------------------------------------------------
    //CYCLING WEAPONS
    //--------------------------------------------------------------------
    public void CycleWeapons()
    {
        Debug.Log("CombatEntity: cycle weapon called");
        if (weaponsList != null)
        {
            // Wraps to slot 0 after the last weapon, so with three weapons the slots go 0, 1, 2,
            // 0.
            if (weaponSlot == weaponsList.Count-1)
            {
                weaponSlot = 0;
                primaryWeapon = weaponsList[weaponSlot];
                Debug.Log("Weapon is now" + primaryWeapon.weaponName);
                return;
            }
            else
            {
                weaponSlot++;
                primaryWeapon = weaponsList[weaponSlot];
                Debug.Log("Weapon is now" + primaryWeapon.weaponName);
            }            
        }
    }
    //-----------------------------------------
    //CHECK DEATH
    //-----------------------------------------
    public bool CheckDead()
    {
        if (hp[0] <= 0)
        {
            return true;
        }
        return false;
    }
    //-------------------------------------
    //PRIVATE METHOD CALLS
    //-------------------------------------
    private void CalcPassiveGearEffects()
    {
        foreach (SupportEquip item in gear.supportEquip)
        {
            if (item.archetype == SupportEquip.Archetype.Passive)
            {
                if (item.where == "ammo")
                {
                    foreach (Weapon theGun in weaponsList)
                    {
                        // Multiplies reserve rounds by the item's power and truncates to short, so
                        // 30 rounds with power 1.5 become 45.
                        theGun.reserveRounds = (short)(theGun.reserveRounds * item.power);
                    }
                }
                if (item.where == "armorDurability")
                {
                    // Adds power to current durability and sets the maximum to that new value, so
                    // 8 of 10 with power 5 becomes 13 of 13.
                    armor.durability[1] = armor.durability[0] += item.power;
                }
            }
        }
    }
}
