/*
 * Holds the game's static template data in name-keyed dictionaries: weapons, armor, support gear,
 * a cover object, a wheeled vehicle, loadouts, squad positions and squad templates, plus layer
 * numbers and tuning values. BuildFightStuff fills them once, guarded by IndexInitialized, in an
 * order where later builders look up entries made by earlier ones. Weapons and gear feed loadouts,
 * loadouts feed squad positions, positions feed squads, and the truck reads the LMG.
 * BuildMoreStuff separately registers one faction with the campaign. Keys are the display names,
 * so renaming an entry means changing every lookup string that points to it.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// All members are static, so the dictionaries live for the whole run and are shared by every
/// scene; nothing in this class clears them.
/// </summary>
public static class Indexes
{
    //subtract infantry layer from cover layer to get cover value.
    public static readonly ushort infantryLayer = 6; //a tiny bit faster to compare a native type
    public static readonly ushort vehicleLayer = 7;
    /// <summary>
    /// With these numbers the cover value from the note above is 8 - 6 = 2; changing either layer
    /// shifts it.
    /// </summary>
    public static readonly ushort coverLayer = 8;
    public static readonly ushort lowPriorityLayer = 9;
    public static readonly ushort solidStateProjectileLayer = 10;

    public static readonly float coverMitigationChance = 0.75f; //the lower, the better for cover.

    //base speed stuff
    public static readonly float infantryBaseMoveSpeed = 150f; //this is base, most infantry are slower, unmodded.

    /// <summary>
    /// Keyed by name; BuildWheeledVehicles puts the truck here under "truck", so vehicles and
    /// characters share one key space.
    /// </summary>
    public static Dictionary<string, CombatEntity> charactersIndex = new Dictionary<string, CombatEntity>();
    /// <summary>
    /// Holds cover templates keyed by name, filled by BuildCoverObjects.
    /// </summary>
    public static Dictionary<string, CombatEntity> coverObjects = new Dictionary<string, CombatEntity>();

    public static Dictionary<string, Faction> fixedFactions = new Dictionary<string, Faction>();
    public static Dictionary<string, Subfaction> fixedSubfactions = new Dictionary<string, Subfaction>();

    /// <summary>
    /// Keys are weaponName for every entry except the beam rifle, which is stored under its own
    /// key; see BuildWeapons.
    /// </summary>
    public static Dictionary<string, Weapon> weapons = new Dictionary<string, Weapon>();
    public static Dictionary<string, Armor> armors = new Dictionary<string, Armor>();
    /// <summary>
    /// Receives both primary-slot and secondary-slot gear, from BuildPrimarySupportGear and
    /// BuildAuxSupportGear; the requirement field, not the dictionary, tells the slot size. Names
    /// must be unique across both groups, since Add throws on a duplicate key.
    /// </summary>
    public static Dictionary<string, SupportEquip> auxSupportGear = new Dictionary<string, SupportEquip>();

    /// <summary>
    /// Loadouts are built from the dictionary entries by plain assignment, without Clone;
    /// MonoControl.ArmTrooper is where Clone is called when a trooper is armed.
    /// </summary>
    public static Dictionary<string, Loadout> loadoutTemplates = new Dictionary<string, Loadout>();
    public static Dictionary<string, SquadPosition> squadPositionTemplates = new Dictionary<string, SquadPosition>();
    public static Dictionary<string, Squad> squadTemplates = new Dictionary<string, Squad>();

    /// <summary>
    /// Set only after every builder in BuildFightStuff has run; BuildMoreStuff neither reads nor
    /// sets it.
    /// </summary>
    public static bool IndexInitialized = false;

    /// <summary>
    /// Call order inside matters: Add on a duplicate key and the indexer on a missing key both
    /// throw, so each builder must run after the builders whose entries it reads. Primary gear
    /// comes before loadouts because "Precision Recon" needs "Comms Pack", and weapons come before
    /// vehicles because the truck reads "LMG".
    /// </summary>
    public static void BuildFightStuff()
    {
        // A second call returns without doing anything, which keeps the Add calls from hitting
        // keys that already exist.
        if (!IndexInitialized){
            BuildWeapons();
            BuildArmor();
            BuildPrimarySupportGear();
            BuildAuxSupportGear();
            BuildCoverObjects();
            BuildWheeledVehicles();
            BuildLoadoutTemplates();
            BuildSquadPositions();
            BuildSquadTemplates();

            IndexInitialized = true;
        }
    }

    /// <summary>
    /// Not covered by IndexInitialized, so it runs once per campaign (New Game starts from a new
    /// CampaignMaster); a second call on one campaign throws on the faction name. It also needs
    /// Master.staticMaster and its campaignMaster to exist already.
    /// </summary>
    public static void BuildMoreStuff()
    {
        BuildFixedFactions();
    }

    /// <summary>
    /// Most entries set every field by hand; the two Assault Rifle variants start from the Assault
    /// Rifle entry instead, so that entry must be added first. Each magazine starts full and
    /// reserves hold three magazines, e.g. 15 × 3 = 45 for the pistol.
    /// </summary>
    static void BuildWeapons()
    {
        Weapon newWeapon = new Weapon();
        newWeapon.weaponName = "Pistol";
        newWeapon.fireMode = Weapon.FireType.burst;
        newWeapon.shotsPerBurst = 1;
        newWeapon.weaponSize = 1;
        newWeapon.damage = 3;
        newWeapon.armorPen = 0;
        newWeapon.fireRate = 0.8f;
        newWeapon.magazineCap = 15;
        newWeapon.magazineRounds = newWeapon.magazineCap;
        // magazineCap × 3 is cast to short, so it must stay at or below 32767; the largest here,
        // the LMG, gives 500 × 3 = 1500.
        newWeapon.reserveRounds = (short)(newWeapon.magazineCap * 3);
        newWeapon.magazineReloadDelay = 2.0f;
        newWeapon.range = 5;
        newWeapon.velocity = 10;
        newWeapon.bulletReference = "small solid";
        weapons.Add(newWeapon.weaponName, newWeapon);

        Weapon newWeapon2 = new Weapon();
        newWeapon2.weaponName = "SMG";
        newWeapon2.fireMode = Weapon.FireType.burst;
        newWeapon2.shotsPerBurst = 1;
        newWeapon2.weaponSize = 2;
        newWeapon2.damage = 3;
        newWeapon2.armorPen = 0;
        newWeapon2.fireRate = 0.03f;
        newWeapon2.magazineCap = 30;
        newWeapon2.magazineRounds = newWeapon2.magazineCap;
        newWeapon2.reserveRounds = (short)(newWeapon2.magazineCap * 3);
        newWeapon2.magazineReloadDelay = 2.0f; //seconds
        newWeapon2.accuracy = 0.07f; //total angle of max error (positive and negative)
        newWeapon2.recoilPerShot = 0.025f; //added to accuracy, capped
        newWeapon2.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon2.range = 05f;
        newWeapon2.velocity = 12f; //twice the range, in seconds
        newWeapon2.bulletReference = "small solid"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon2.weaponName, newWeapon2);

        Weapon newWeapon3 = new Weapon();
        newWeapon3.weaponName = "Assault Rifle";
        newWeapon3.fireMode = Weapon.FireType.burst;
        newWeapon3.shotsPerBurst = 1;
        newWeapon3.weaponSize = 3;
        newWeapon3.damage = 3;
        newWeapon3.armorPen = 0;
        newWeapon3.fireRate = 0.05f;
        newWeapon3.magazineCap = 30;
        newWeapon3.magazineRounds = newWeapon3.magazineCap;
        newWeapon3.reserveRounds = (short)(newWeapon3.magazineCap * 3);
        newWeapon3.magazineReloadDelay = 2.0f; //seconds
        newWeapon3.accuracy = 0.05f; //total angle of max error (positive and negative)
        newWeapon3.recoilPerShot = 0.025f; //added to accuracy, capped
        newWeapon3.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon3.range = 10f;
        newWeapon3.velocity = 12f; //twice the range, in seconds
        newWeapon3.bulletReference = "small solid"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon3.weaponName, newWeapon3);

        // Starts from the Assault Rifle entry through Clone and the Weapon constructor, then
        // overrides only the name, damage, accuracy and range.
        Weapon newWeaponS2 = new Weapon(weapons["Assault Rifle"].Clone());
        newWeaponS2.weaponName = "Assault Rifle Mk. III";

        newWeaponS2.damage = 5;
        newWeaponS2.accuracy = 0.03f;
        newWeaponS2.range = 12;
        weapons.Add(newWeaponS2.weaponName, newWeaponS2);


        Weapon newWeaponS3 = new Weapon(weapons["Assault Rifle"].Clone());
        newWeaponS3.weaponName = "Debug Master Rifle";

        // Reads the Mk. III values set just above, so those lines must come first. Damage is
        // (short)(5 × 1.25) = 6.25, truncated to 6; accuracy is 0.03 × 0.75 = 0.0225; range is 12
        // × 1.25 = 15. If the Mk. III kept the Assault Rifle's 2.0-second reload, the reload
        // becomes 2.0 × 0.75 = 1.5.
        newWeaponS3.damage = (short) (newWeaponS2.damage * 1.25f);
        newWeaponS3.accuracy = newWeaponS2.accuracy * 0.75f;
        newWeaponS3.range = newWeaponS2.range * 1.25f;
        newWeaponS3.magazineReloadDelay = newWeaponS2.magazineReloadDelay * 0.75f;

        weapons.Add(newWeaponS3.weaponName, newWeaponS3);

        Weapon newWeapon4 = new Weapon();
        newWeapon4.weaponName = "Precision Rifle";
        newWeapon4.fireMode = Weapon.FireType.burst;
        newWeapon4.shotsPerBurst = 1;
        newWeapon4.weaponSize = 3;
        newWeapon4.damage = 5;
        newWeapon4.armorPen = 0;
        newWeapon4.fireRate = 1f;
        newWeapon4.magazineCap = 5;
        newWeapon4.magazineRounds = newWeapon4.magazineCap;
        newWeapon4.reserveRounds = (short)(newWeapon4.magazineCap * 3);
        newWeapon4.magazineReloadDelay = 2.0f; //seconds
        newWeapon4.accuracy = 0.00f; //total angle of max error (positive and negative)
        newWeapon4.recoilPerShot = 0.05f; //added to accuracy, capped
        newWeapon4.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon4.range = 20f;
        newWeapon4.velocity = 12f; //twice the range, in seconds
        newWeapon4.bulletReference = "small solid"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon4.weaponName, newWeapon4);

        Weapon newWeapon5 = new Weapon(); //low control, rapid fire LMG
        newWeapon5.weaponName = "LMG";
        newWeapon5.fireMode = Weapon.FireType.burst;
        newWeapon5.shotsPerBurst = 1;
        newWeapon5.weaponSize = 4;
        newWeapon5.damage = 5;
        newWeapon5.armorPen = 0;
        newWeapon5.fireRate = 0.03f;
        newWeapon5.magazineCap = 500;
        newWeapon5.magazineRounds = newWeapon5.magazineCap;
        newWeapon5.reserveRounds = (short)(newWeapon5.magazineCap * 3);
        newWeapon5.magazineReloadDelay = 4.0f; //seconds
        newWeapon5.accuracy = 0.07f; //total angle of max error (positive and negative)
        newWeapon5.recoilPerShot = 0.025f; //added to accuracy, capped
        newWeapon5.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon5.range = 10f;
        newWeapon5.velocity = 12f; //twice the range, in seconds
        newWeapon5.bulletReference = "small solid"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon5.weaponName, newWeapon5);


        Weapon newWeapon51 = new Weapon(); //low control, slow fire HMG
        newWeapon51.weaponName = "HMG";
        newWeapon51.fireMode = Weapon.FireType.burst;
        newWeapon51.shotsPerBurst = 1;
        newWeapon51.weaponSize = 5; //expensive, only heavy gunner. maybe loader, too.
        newWeapon51.damage = 11;
        newWeapon51.armorPen = 0;
        newWeapon51.fireRate = 0.05f;
        newWeapon51.magazineCap = 300;
        newWeapon51.magazineRounds = newWeapon51.magazineCap;
        newWeapon51.reserveRounds = (short)(newWeapon51.magazineCap * 3);
        newWeapon51.magazineReloadDelay = 4.0f; //seconds
        newWeapon51.accuracy = 0.05f; //total angle of max error (positive and negative)
        newWeapon51.recoilPerShot = 0.025f; //added to accuracy, capped
        newWeapon51.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon51.range = 20f;
        newWeapon51.velocity = 12f; //twice the range, in seconds
        newWeapon51.bulletReference = "small solid"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon51.weaponName, newWeapon51);

        Weapon newWeapon52 = new Weapon();
        newWeapon52.weaponName = "Grenade Launcher";
        newWeapon52.fireMode = Weapon.FireType.burst;
        newWeapon52.shotsPerBurst = 1;
        newWeapon52.weaponSize = 3;
        newWeapon52.damage = 20;
        newWeapon52.armorPen = 0;
        newWeapon52.fireRate = 1.5f;
        newWeapon52.magazineCap = 5;
        newWeapon52.magazineRounds = newWeapon52.magazineCap;
        newWeapon52.reserveRounds = (short)(newWeapon52.magazineCap * 3);
        newWeapon52.magazineReloadDelay = 3.0f; //seconds
        newWeapon52.accuracy = 0.00f; //total angle of max error (positive and negative)
        newWeapon52.recoilPerShot = 0.05f; //added to accuracy, capped
        newWeapon52.recoilRecoveryRate = 0.25f; //in actual units per second
        newWeapon52.range = 5f;
        newWeapon52.velocity = 12f; //twice the range, in seconds
        newWeapon52.bulletReference = "frag grenade"; //obtained from the materials typically available in the scene.
        weapons.Add(newWeapon52.weaponName, newWeapon52);


        //BEAM EXAMPLES
        Weapon newWeapon6 = new Weapon();
        newWeapon6.weaponName = "Beam Rifle";
        // Beam entries set fireMode to beam, with velocity 0 and no recoil or recoil recovery.
        newWeapon6.fireMode = Weapon.FireType.beam;
        newWeapon6.shotsPerBurst = 1;
        newWeapon6.damage = 3;
        newWeapon6.armorPen = 0;
        newWeapon6.fireRate = 0.05f; //per second effective rate, since it's a beam
        newWeapon6.magazineCap = 15;
        newWeapon6.magazineRounds = newWeapon6.magazineCap;
        newWeapon6.reserveRounds = (short)(newWeapon6.magazineCap * 3);
        newWeapon6.magazineReloadDelay = 2.0f; //seconds
        newWeapon6.accuracy = 0.00f; //total angle of max error (positive and negative)
        newWeapon6.recoilPerShot = 0.00f; //added to accuracy, capped
        newWeapon6.recoilRecoveryRate = 0.00f; //in actual units per second
        newWeapon6.range = 12f;
        newWeapon6.velocity = 0f;
        newWeapon6.bulletReference = "infantry beam"; //obtained from the materials typically available in the scene.
        // Stored under "t1 standard beam rifle" rather than its weaponName "Beam Rifle", so a
        // lookup by weaponName will not find it.
        weapons.Add("t1 standard beam rifle", newWeapon6);
    }

    /// <summary>
    /// Four suits of rising weight, each setting both durability entries to one value. The powered
    /// suit matches the heavy suit's durability, reduction and slots while taking the medium suit's
    /// 35 speed penalty.
    /// </summary>
    static void BuildArmor()
    {
        Armor newArmor = new Armor();
        newArmor.name = "Light Recon Suit";
        newArmor.armorClass = Armor.WeightClass.light;
        newArmor.speedPenalty = 0f;
        newArmor.durability[1] = 30f;
        newArmor.durability[0] = 30f;
        newArmor.reduction = 1f;
        // Slot counts rise with weight: 1 and 0 here, 1 and 1 for medium, 1 and 2 for heavy and
        // powered.
        newArmor.primaryEquipSlots = 1;
        newArmor.secondaryEquipSlots = 0;
        armors.Add(newArmor.name, newArmor);

        Armor newArmor2 = new Armor();
        newArmor2.name = "Medium Combat Suit";
        newArmor2.armorClass = Armor.WeightClass.medium;
        newArmor2.speedPenalty = 35f;
        newArmor2.durability[1] = 50f;
        newArmor2.durability[0] = 50f;
        newArmor2.reduction = 2f;
        newArmor2.primaryEquipSlots = 1;
        newArmor2.secondaryEquipSlots = 1;
        armors.Add(newArmor2.name, newArmor2);

        Armor newArmor3 = new Armor();
        newArmor3.name = "Heavy Assault Suit";
        newArmor3.armorClass = Armor.WeightClass.heavy;
        newArmor3.speedPenalty = 75f;
        newArmor3.durability[1] = 70f;
        newArmor3.durability[0] = 70f;
        newArmor3.reduction = 3f;
        newArmor3.primaryEquipSlots = 1;
        newArmor3.secondaryEquipSlots = 2;
        armors.Add(newArmor3.name, newArmor3);

        Armor newArmor4 = new Armor();
        newArmor4.name = "Basic Power Armor";
        newArmor4.armorClass = Armor.WeightClass.powered;
        newArmor4.speedPenalty = 35f;
        newArmor4.durability[1] = 70f;
        newArmor4.durability[0] = 70f;
        newArmor4.reduction = 3f;
        newArmor4.primaryEquipSlots = 1;
        newArmor4.secondaryEquipSlots = 2;
        armors.Add(newArmor4.name, newArmor4);
    }

    /// <summary>
    /// Writes into auxSupportGear, like the secondary builder. The "Empty Primary Slot" entry
    /// carries only a name, description, slot size and archetype, with no flag.
    /// </summary>
    static void BuildPrimarySupportGear()
        {
        SupportEquip nullBasic = new SupportEquip();
        nullBasic.equipName = "Empty Primary Slot";
        nullBasic.description = "There is nothing in this equipment slot.";
        nullBasic.requirement = SupportEquip.SizeRequirement.Primary;
        nullBasic.archetype = SupportEquip.Archetype.Passive;
        auxSupportGear.Add(nullBasic.equipName, nullBasic);

        SupportEquip commsPack = new SupportEquip();
        commsPack.equipName = "Comms Pack";
        commsPack.description = "Communications equipment and a signal booster grant the squad wide-range data transfer.";
        commsPack.requirement = SupportEquip.SizeRequirement.Primary;
        commsPack.archetype = SupportEquip.Archetype.Passive;
        // The flag "comms" is the only field that sets this pack apart from the empty primary
        // entry.
        commsPack.flag = "comms";
        auxSupportGear.Add(commsPack.equipName, commsPack);
    }

    static void BuildAuxSupportGear()
    {
        SupportEquip nullBasic = new SupportEquip();
        nullBasic.equipName = "Empty Auxilliary Slot";
        nullBasic.description = "There is nothing in this equipment slot.";
        nullBasic.requirement = SupportEquip.SizeRequirement.Secondary;
        nullBasic.archetype = SupportEquip.Archetype.Passive;
        auxSupportGear.Add(nullBasic.equipName, nullBasic);

        SupportEquip extraAmmoPouch = new SupportEquip();
        extraAmmoPouch.equipName = "Extended Ammunition Reserves";
        extraAmmoPouch.description = "These bags, pouches, and pockets double available ammunition reserves.";
        extraAmmoPouch.requirement = SupportEquip.SizeRequirement.Secondary;
        extraAmmoPouch.archetype = SupportEquip.Archetype.Passive;
        // where and power pair up to describe the effect: target "ammo" with a value of 2,
        // matching the doubling in the description.
        extraAmmoPouch.where = "ammo";
        extraAmmoPouch.power = 2f;
        auxSupportGear.Add(extraAmmoPouch.equipName, extraAmmoPouch);

        SupportEquip grenadePackLarge = new SupportEquip();
        grenadePackLarge.equipName = "Large Grenade Pack";
        grenadePackLarge.description = ("[Unfinished] A large pack of three frag grenades");
        // This pack is filed by BuildAuxSupportGear but asks for a Primary slot, unlike the small
        // pack below.
        grenadePackLarge.requirement = SupportEquip.SizeRequirement.Primary;
        grenadePackLarge.archetype = SupportEquip.Archetype.Passive;
        auxSupportGear.Add(grenadePackLarge.equipName, grenadePackLarge);

        SupportEquip grenadePackSmall = new SupportEquip();
        grenadePackSmall.equipName = "Grenade Pack";
        grenadePackSmall.description = ("[Unfinished] A small pack containing a frag grenade.");
        grenadePackSmall.requirement = SupportEquip.SizeRequirement.Secondary;
        grenadePackSmall.archetype = SupportEquip.Archetype.Passive;
        auxSupportGear.Add(grenadePackSmall.equipName, grenadePackSmall);

        SupportEquip nanites = new SupportEquip();
        nanites.equipName = "Auto-Repair Nanites";
        nanites.description = ("[Unfinished] Repair nanites slowly repair the armor it's attached to.");
        nanites.requirement = SupportEquip.SizeRequirement.Secondary;
        nanites.archetype = SupportEquip.Archetype.Passive;
        auxSupportGear.Add(nanites.equipName, nanites);
    }

    /// <summary>
    /// Each loadout pulls armor, two weapons and support gear by exact name from the dictionaries
    /// built earlier, and a misspelled key throws KeyNotFoundException. Several loadouts name the
    /// same Pistol and Large Grenade Pack entries.
    /// </summary>
    static void BuildLoadoutTemplates()
    {
        Loadout newLoadout = new Loadout();
        newLoadout.loadoutName = "Precision Recon";
        newLoadout.equippedArmor = armors["Light Recon Suit"];
        newLoadout.primaryWeapon = weapons["Precision Rifle"];
        newLoadout.secondaryWeapon = weapons["SMG"];
        // Comms Pack comes from BuildPrimarySupportGear, which is why that builder must run before
        // this one.
        newLoadout.supportEquip.Add(auxSupportGear["Comms Pack"]);
        loadoutTemplates.Add(newLoadout.loadoutName, newLoadout);

        Loadout newLoadout2 = new Loadout();
        newLoadout2.loadoutName = "Combat Rifleman";
        newLoadout2.equippedArmor = armors["Medium Combat Suit"];
        newLoadout2.primaryWeapon = weapons["Assault Rifle"];
        newLoadout2.secondaryWeapon = weapons["Pistol"];
        newLoadout2.supportEquip.Add(auxSupportGear["Large Grenade Pack"]);
        newLoadout2.supportEquip.Add(auxSupportGear["Extended Ammunition Reserves"]);
        loadoutTemplates.Add(newLoadout2.loadoutName, newLoadout2);

        Loadout newLoadout3 = new Loadout();
        newLoadout3.loadoutName = "Heavy Gunner";
        newLoadout3.equippedArmor = armors["Heavy Assault Suit"];
        newLoadout3.primaryWeapon = weapons["LMG"];
        newLoadout3.secondaryWeapon = weapons["Pistol"];
        newLoadout3.supportEquip.Add(auxSupportGear["Large Grenade Pack"]);
        newLoadout3.supportEquip.Add(auxSupportGear["Extended Ammunition Reserves"]);
        newLoadout3.supportEquip.Add(auxSupportGear["Auto-Repair Nanites"]);
        loadoutTemplates.Add(newLoadout3.loadoutName, newLoadout3);

        Loadout newLoadout4 = new Loadout();
        newLoadout4.loadoutName = "Powered Heavy Gunner";
        newLoadout4.equippedArmor = armors["Basic Power Armor"];
        newLoadout4.primaryWeapon = weapons["HMG"];
        newLoadout4.secondaryWeapon = weapons["Pistol"];
        newLoadout4.supportEquip.Add(auxSupportGear["Large Grenade Pack"]);
        newLoadout4.supportEquip.Add(auxSupportGear["Extended Ammunition Reserves"]);
        newLoadout4.supportEquip.Add(auxSupportGear["Auto-Repair Nanites"]);
        loadoutTemplates.Add(newLoadout4.loadoutName, newLoadout4);
    }

    /// <summary>
    /// Maps each position name to one loadout; the Heavy Gunner position and loadout share a name,
    /// but they live in different dictionaries.
    /// </summary>
    static void BuildSquadPositions()
    {
        SquadPosition newSquadPosition = new SquadPosition();
        newSquadPosition.positionName = "Recon";
        newSquadPosition.trooperLoadout = loadoutTemplates["Precision Recon"];
        squadPositionTemplates.Add(newSquadPosition.positionName, newSquadPosition);

        SquadPosition newSquadPosition2 = new SquadPosition();
        newSquadPosition2.positionName = "Rifleman";
        newSquadPosition2.trooperLoadout = loadoutTemplates["Combat Rifleman"];
        squadPositionTemplates.Add(newSquadPosition2.positionName, newSquadPosition2);

        SquadPosition newSquadPosition3 = new SquadPosition();
        newSquadPosition3.positionName = "Heavy Gunner";
        newSquadPosition3.trooperLoadout = loadoutTemplates["Heavy Gunner"];
        squadPositionTemplates.Add(newSquadPosition3.positionName, newSquadPosition3);

        SquadPosition newSquadPosition4 = new SquadPosition();
        newSquadPosition4.positionName = "Powered Heavy Gunner";
        newSquadPosition4.trooperLoadout = loadoutTemplates["Powered Heavy Gunner"];
        squadPositionTemplates.Add(newSquadPosition4.positionName, newSquadPosition4);
    }

    /// <summary>
    /// Positions are added by reference, so a squad can hold the same SquadPosition object several
    /// times, as the Recon Team does with "Recon".
    /// </summary>
    static void BuildSquadTemplates()
    {
        Squad newSquadTemplate = new Squad();
        newSquadTemplate.squadName = "Recon Team";

        newSquadTemplate.positions.AddMany(squadPositionTemplates["Recon"], squadPositionTemplates["Recon"], squadPositionTemplates["Rifleman"]);

        newSquadTemplate.primaryObjective = Squad.StandardObjective.Capture;
        squadTemplates.Add(newSquadTemplate.squadName, newSquadTemplate);

        Squad newSquadTemplate2 = new Squad();
        newSquadTemplate2.squadName = "Fire Team";

        newSquadTemplate2.positions.Add(squadPositionTemplates["Heavy Gunner"]);
        // Runs for i = 0 to 3, adding four Riflemen after the Heavy Gunner for five positions in
        // total.
        for(byte i = 0; i < 4;i++)
        {
            newSquadTemplate2.positions.Add(squadPositionTemplates["Rifleman"]);
        }

        newSquadTemplate2.primaryObjective = Squad.StandardObjective.Capture;
        squadTemplates.Add(newSquadTemplate2.squadName, newSquadTemplate2);

        Squad newSquadTemplate3 = new Squad();
        newSquadTemplate3.squadName = "Heavy Assault Team";

        newSquadTemplate3.positions.AddMany(squadPositionTemplates["Heavy Gunner"], squadPositionTemplates["Heavy Gunner"], squadPositionTemplates["Powered Heavy Gunner"]);

        // Unlike the other two squads, this one is given HuntSoft rather than Capture.
        newSquadTemplate3.primaryObjective = Squad.StandardObjective.HuntSoft;
        squadTemplates.Add(newSquadTemplate3.squadName, newSquadTemplate3);
    }

    /// <summary>
    /// Only the debug wall is built. Its armor is created inline rather than taken from armors, so
    /// it does not appear in that dictionary.
    /// </summary>
    static void BuildCoverObjects()
    {
        CombatEntity debugWall = new CombatEntity();
        debugWall.archetype = CombatEntity.EntityArchetype.CoverObject;
        debugWall.name = "debug wall";
        debugWall.hp[1] = 3f; //max
        // Copies the max set just above, so max must be written first.
        debugWall.hp[0] = debugWall.hp[1]; //current
        Armor debugWallAegis = new Armor();
        debugWallAegis.name = "debug aegis";
        debugWallAegis.durability[0] = 300f;
        debugWallAegis.durability[1] = 300f;
        debugWallAegis.reduction = 1f;
        debugWall.armor = debugWallAegis;
        coverObjects.Add(debugWall.name, debugWall);
    }

    /// <summary>
    /// Builds one truck and registers it in charactersIndex, not in a vehicle dictionary; it must
    /// run after BuildWeapons because it reads "LMG".
    /// </summary>
    static void BuildWheeledVehicles()
    {
        CombatEntity truck = new CombatEntity();
        truck.name = "truck";
        truck.weaponSlot = 0;
        truck.hp[0] = 50;
        truck.hp[1] = 50;
        // The truck's gun goes through Clone of the LMG entry while weaponsList is left null, so
        // its weapon sits in primaryWeapon with weaponSlot 0.
        truck.primaryWeapon = weapons["LMG"].Clone();
        truck.weaponsList = null;
        truck.adjustedSpeed = 6;
        truck.speedModifier = 0;
        charactersIndex.Add("truck", truck);
    }

    /// <summary>
    /// Builds one faction holding five subfactions keyed by their true names, then hands it to the
    /// campaign's factionsDict; it fills neither fixedFactions nor fixedSubfactions.
    /// </summary>
    static void BuildFixedFactions() //to make making new ones easier, if desired.
    {
        Debug.Log("Setting up factions and subfactions...");
        Faction newF = new Faction();

        newF.factionTrueName = "Great Faction";

        Subfaction newS = new Subfaction();
        newS.subfactionTrueName = "Player";
        // Of the five subfactions, only Player sets isPlayerSub and only Pirates sets
        // isCrazyPirate; the rest keep their defaults.
        newS.isPlayerSub = true;
        newF.subfactions.Add(newS.subfactionTrueName, newS);

        Subfaction newS2 = new Subfaction();
        newS2.subfactionTrueName = "Medics";
        newF.subfactions.Add(newS2.subfactionTrueName, newS2);

        Subfaction newS3 = new Subfaction();
        newS3.subfactionTrueName = "Pirates";
        newS3.isCrazyPirate = true;
        newF.subfactions.Add(newS3.subfactionTrueName, newS3);

        Subfaction newS4 = new Subfaction();
        newS4.subfactionTrueName = "Miners";
        newF.subfactions.Add(newS4.subfactionTrueName, newS4);

        Subfaction newS5 = new Subfaction();
        newS5.subfactionTrueName = "Factory Guys";
        newF.subfactions.Add(newS5.subfactionTrueName, newS5);

        // Runs last, so all subfactions are attached before the faction becomes reachable through
        // factionsDict.
        Master.staticMaster.campaignMaster.factionsDict.Add(newF.factionTrueName, newF);

        Debug.Log("Finished with faction creation");
    }
}
