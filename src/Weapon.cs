using UnityEngine;

[System.Serializable]
public class Weapon
{
    #region Data Points
    //Archetype
    public string weaponName;
    public enum FireType
    {
        single,
        auto,
        burst,
        beam,
        indirect
    };
    public FireType fireMode;
    /// <summary>
    /// Read only in burst mode.
    /// </summary>
    public short shotsPerBurst;     //Burst only

    //Firepower/Structure damage
    public short damage;
    public short armorPen;

    //Operations
    public float fireRate = 0.5f;
    public short weaponSize;
    /// <summary>
    /// Static, so changing it alters AimedShots for every weapon. With recoilRecoveryRate 2,
    /// AimedShots gives 2 × 1.7 = 3.4.
    /// </summary>
    public static float aimBonus = 1.7f;      //Const modifier on any recovery rate operation for the gun when there is a pull on the trigger

    //Magazine opportunities
    public short magazineCap;
    public short magazineRounds;
    public short reserveRounds;
    public float magazineReloadDelay;
    public bool isReloading;

    //Less obvious values
    //Feeling the Accuracy component a little less with the (patently adequate range) 
    public float accuracy;
    public float recoilPerShot;
    public float currentRecoil;
    public float recoilRecoveryRate;
    public float range;
    public float velocity;
    #endregion

    #region Reference Ties
    //Pass in reference to new bullet
    public string bulletReference;
    #endregion

    #region Calculations
    public float AimedShots()
    {
        return recoilRecoveryRate * aimBonus;
    }
    #endregion

    #region Initializers
    public Weapon()
    {

    }

    /// <summary>
    /// Copies every field one by one. A field added to Weapon must be added here, or clones get its
    /// default. Reload and recoil state are copied too, so a clone taken mid-reload starts
    /// mid-reload.
    /// </summary>
    public Weapon(Weapon originWeapon)
    {
        weaponName = originWeapon.weaponName;
        fireMode = originWeapon.fireMode;
        shotsPerBurst = originWeapon.shotsPerBurst;
        damage = originWeapon.damage;
        armorPen = originWeapon.armorPen;
        fireRate = originWeapon.fireRate;
        weaponSize = originWeapon.weaponSize;
        magazineCap = originWeapon.magazineCap;
        magazineRounds = originWeapon.magazineRounds;
        reserveRounds = originWeapon.reserveRounds;
        magazineReloadDelay = originWeapon.magazineReloadDelay;
        isReloading = originWeapon.isReloading;

        accuracy = originWeapon.accuracy;
        recoilPerShot = originWeapon.recoilPerShot;
        currentRecoil = originWeapon.currentRecoil;
        recoilRecoveryRate = originWeapon.recoilRecoveryRate;
        range = originWeapon.range;
        velocity = originWeapon.velocity;

        bulletReference = originWeapon.bulletReference;
    }

    //CLONE METHOD
    public Weapon Clone()
    {
        // Every field is a value type or a string, so a clone shares no mutable state with the
        // template it came from.
        return new Weapon(this);
    }
    #endregion
}
