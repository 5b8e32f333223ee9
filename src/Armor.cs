/*
 * Serializable armor stats, with a two-slot durability array where index 0 is current durability
 * and index 1 is the maximum. TakeDamage spends current durability to absorb hits, RepairDamage
 * refills it up to the maximum, and DamagePercent reports current over maximum. The copy
 * constructor and Clone give each holder its own array, so damage to one piece does not change
 * another.
 */
using UnityEngine;
using System;

[Serializable]
//--------------------------------------------------
//ARMOR
//Defines stats of toggleable armor ingame
//--------------------------------------------------
public class Armor
{
    public enum WeightClass {heavy,medium,light,powered}
    public string name = "blank";
    public WeightClass armorClass = WeightClass.light;
    public float[] durability = new float[2];
    public float reduction;
    public float speedPenalty;
    public int primaryEquipSlots = 1;
    public int secondaryEquipSlots = 0;

    public Armor() {}

    //---------------------------------------------------------
    //CLONE AN ARMOR PIECE
    //---------------------------------------------------------
    public Armor(Armor originIn)
    {
        armorClass = originIn.armorClass;
        name = originIn.name;
        durability[0] = originIn.durability[0];
        durability[1] = originIn.durability[1];
        reduction = originIn.reduction;
        speedPenalty = originIn.speedPenalty;
        primaryEquipSlots = originIn.primaryEquipSlots;
        secondaryEquipSlots = originIn.secondaryEquipSlots;
    }
    public Armor Clone()
    {
        return new Armor(this);
    }
    //---------------------------------------------------------
    //RECEIVE DAMAGE
    //---------------------------------------------------------
    public float TakeDamage(float damageIn)
    {
        // Once current durability is zero or below, the armor stops absorbing and the full damage
        // passes through.
        if (durability[0] > 0)
        {
            damageIn -= reduction;
            
            if (damageIn > 0)
            {
                // Durability takes whatever exceeds the reduction, and nothing reaches the wearer.
                // With reduction 2, a hit of 5 costs 3 durability and returns 0. Durability can
                // drop below zero here.
                durability[0] -= damageIn;
                damageIn = 0f;
            }

            // A hit smaller than the reduction is absorbed without any cost to durability.
            if (damageIn< 0)
            {
                damageIn = 0f;
            }
        }
        return damageIn;
    }
    //---------------------------------------------------------
    //REPAIR DAMAGE
    //---------------------------------------------------------
    public float RepairDamage(float fixIn)
    {
        if (durability[0] < durability[1])
        {
            // Because the clamp comes after the addition, a repair of 5 on durability 8 of 10 ends
            // at 10.
            durability[0] += fixIn;
        }

        if (durability[0] > durability[1])
        {
            durability[0] = durability[1];
        }

        // Returns the amount requested, not the amount actually restored.
        return fixIn;
    }
    //---------------------------------------------------------
    // CALCULATE PERCENT DAMAGE REMAINING
    //---------------------------------------------------------
    public float DamagePercent()
    {
        return durability[0] / durability[1];
    }
}
