/*
 * Lets the player choose armor, weapons and support gear from dropdowns filled from the Indexes
 * tables, then writes the choice into a Loadout. On enable it clears the dropdowns and lists,
 * refills them, and selects the options that match the campaign player character's gear, which it
 * keeps as trooperGear. Apply reads each dropdown's selected text, looks that item up by name in
 * its index, writes it into trooperGear and passes the loadout to the display block. Reset selects
 * the options again from trooperGear. Lookups work by name text, so each option's text must be a
 * key in its index.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
public class EquipmentSelection : MonoBehaviour
{
    public EquipmentSelectionDisplays statBlocks;
    /// <summary>
    /// The loadout being edited. ImportGear sets it, Confirm writes the chosen items into it, and
    /// ResetChanges reads it back.
    /// </summary>
    public Loadout trooperGear;
    public Loadout revisedGear;

    /// <summary>
    /// Filled alongside the dropdowns by SetLists and emptied by ClearAll. Confirm looks items up
    /// in Indexes instead of reading these lists.
    /// </summary>
    public List<Armor> permittedArmor = new List<Armor>();
    public List<Weapon> permittedPrimary = new List<Weapon>();
    public List<Weapon> permittedSecondary = new List<Weapon>();
    public List<SupportEquip> permittedActiveSupport = new List<SupportEquip>();
    public List<SupportEquip> permittedAuxSupport = new List<SupportEquip>();

    public List<GameObject> supportSlots = new List<GameObject>();

    public TMP_Dropdown armorDropdown;
    public TMP_Dropdown primaryWeaponDropdown;
    public TMP_Dropdown secondaryWeaponDropdown;
    public TMP_Dropdown primarySupportGearDropdown;
    public TMP_Dropdown auxSupportGearOneDropdown;
    public TMP_Dropdown auxSupportGearTwoDropdown;

    void OnEnable()
    {
        // The options and permitted lists are cleared first because SetLists only appends, and
        // this runs on every enable.
        ClearAll();
        SetLists();
        ImportGear(DebugPlayerImport());
    }

    public void ApplyButton()
    {
        Confirm();
    }

    public void ResetButton()
    {
        ResetChanges();
    }

    /// <summary>
    /// Source of the gear selected on enable: the campaign player character's combat loadout.
    /// </summary>
    private Loadout DebugPlayerImport()
    {
        return Master.staticMaster.campaignMaster.playerCharacter.combatGear;
    }

    private void SetLists()
    {
        foreach (Weapon testAgainstList in  Indexes.weapons.Values)
        {
            // Weapons of size 1 or 2 go to the secondary dropdown, and size 3 and up go to the
            // primary one. A size below 1 is listed in neither.
            if (testAgainstList.weaponSize == 1)
            {
                permittedSecondary.Add(testAgainstList);
                TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(testAgainstList.weaponName);
                secondaryWeaponDropdown.options.Add(toOption);
            }
            else if (testAgainstList.weaponSize == 2)
            {
                permittedSecondary.Add(testAgainstList);
                TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(testAgainstList.weaponName);
                secondaryWeaponDropdown.options.Add(toOption);
            }
            else if (testAgainstList.weaponSize >= 3)
            {
                permittedPrimary.Add(testAgainstList);
                TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(testAgainstList.weaponName);
                primaryWeaponDropdown.options.Add(toOption);
            }
        }

        // Every armor is offered. Its option text is the armor's name, which Confirm later uses as
        // the key into Indexes.armors.
        foreach (Armor armorList in Indexes.armors.Values)
        {
            permittedArmor.Add(armorList);
            TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(armorList.name);
            armorDropdown.options.Add(toOption);
        }

        // Two passes keep Primary gear in the primary support dropdown and Secondary gear in both
        // auxiliary dropdowns, each keeping the index's order.
        foreach (SupportEquip equipListOne in Indexes.auxSupportGear.Values)
        {
            if (equipListOne.requirement == SupportEquip.SizeRequirement.Primary)
            {
                permittedActiveSupport.Add(equipListOne);
                TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(equipListOne.equipName);
                primarySupportGearDropdown.options.Add(toOption);
            }
        }
        // Each Secondary item is added to both auxiliary dropdowns, so the two offer the same
        // entries in the same order.
        foreach (SupportEquip equipListTwo in Indexes.auxSupportGear.Values)
        {
            if (equipListTwo.requirement == SupportEquip.SizeRequirement.Secondary)
            {
                permittedActiveSupport.Add(equipListTwo);
                TMP_Dropdown.OptionData toOption = new TMP_Dropdown.OptionData(equipListTwo.equipName);
                auxSupportGearOneDropdown.options.Add(toOption);
                auxSupportGearTwoDropdown.options.Add(toOption);
            }
        }

    }

    /// <summary>
    /// In each dropdown, selects the option whose text equals the loadout item's name. If a name
    /// appears twice, the later option wins. If nothing matches, that dropdown's selection is left
    /// as it was.
    /// </summary>
    private void ImportGear(Loadout gearIn)
    {
        trooperGear = gearIn;
        for (byte i = 0; i < armorDropdown.options.Count; i++)
        {
            if (gearIn.equippedArmor.name == armorDropdown.options[i].text)
            {
                armorDropdown.value = i;
            }
        }
        for (byte i = 0; i < primaryWeaponDropdown.options.Count; i++)
        {
            if (gearIn.primaryWeapon.weaponName == primaryWeaponDropdown.options[i].text)
            {
                primaryWeaponDropdown.value = i;
            }
        }
        for (byte i = 0; i < secondaryWeaponDropdown.options.Count; i++)
        {
            if (gearIn.secondaryWeapon.weaponName == secondaryWeaponDropdown.options[i].text)
            {
                secondaryWeaponDropdown.value = i;
            }
        }
        // Walked to the longest support list; each dropdown is read within its own options.
        for (byte i = 0; i < System.Math.Max(primarySupportGearDropdown.options.Count, System.Math.Max(auxSupportGearOneDropdown.options.Count, auxSupportGearTwoDropdown.options.Count)); i++)
        {
            // Support slot n is read only when the loadout holds at least n+1 items. For example,
            // with two support items the second auxiliary dropdown keeps its current selection.
            if (gearIn.supportEquip.Count >= 1 && i < primarySupportGearDropdown.options.Count)
            {
                if (gearIn.supportEquip[0].equipName == primarySupportGearDropdown.options[i].text)
                {
                    primarySupportGearDropdown.value = i;
                }

            }
            if (gearIn.supportEquip.Count >= 2 && i < auxSupportGearOneDropdown.options.Count)
            {
                if (gearIn.supportEquip[1].equipName == auxSupportGearOneDropdown.options[i].text)
                {
                    auxSupportGearOneDropdown.value = i;
                }

            }
            if (gearIn.supportEquip.Count >= 3 && i < auxSupportGearTwoDropdown.options.Count)
            {
                if (gearIn.supportEquip[2].equipName == auxSupportGearTwoDropdown.options[i].text)
                {
                    auxSupportGearTwoDropdown.value = i;
                }

            }
        }
    }

    void ClearAll()
    {
        armorDropdown.ClearOptions();
        primaryWeaponDropdown.ClearOptions();
        secondaryWeaponDropdown.ClearOptions();
        primarySupportGearDropdown.ClearOptions();
        auxSupportGearOneDropdown.ClearOptions();
        auxSupportGearTwoDropdown.ClearOptions();
        permittedArmor.Clear();
        permittedPrimary.Clear();
        permittedSecondary.Clear();
        permittedActiveSupport.Clear();
        permittedAuxSupport.Clear();
    }

    /// <summary>
    /// Each selected option's text is used as the lookup key into its index. The support list is
    /// rebuilt from empty: the primary support pick always comes first, followed by one auxiliary
    /// pick per secondary slot on the chosen armor.
    /// </summary>
    private void Confirm()
    {
        // Indexing options by value needs every dropdown to hold at least one option.
        string armorNameTemp = armorDropdown.options[armorDropdown.value].text;
        string primaryWeaponNameTemp = primaryWeaponDropdown.options[primaryWeaponDropdown.value].text;
        string secondaryWeaponNameTemp = secondaryWeaponDropdown.options[secondaryWeaponDropdown.value].text;
        string primarySupportNameTemp = primarySupportGearDropdown.options[primarySupportGearDropdown.value].text;
        string auxSupportOneTemp = auxSupportGearOneDropdown.options[auxSupportGearOneDropdown.value].text;
        string auxSupportTwoTemp = auxSupportGearTwoDropdown.options[auxSupportGearTwoDropdown.value].text;

        trooperGear.equippedArmor = Indexes.armors[armorNameTemp];
        trooperGear.primaryWeapon = Indexes.weapons[primaryWeaponNameTemp];
        trooperGear.secondaryWeapon = Indexes.weapons[secondaryWeaponNameTemp];
        trooperGear.supportEquip.Clear();
        trooperGear.supportEquip.Add(Indexes.auxSupportGear[primarySupportNameTemp]);
        // For example, armor with one secondary slot yields two support items: the primary pick
        // plus auxiliary one. The second auxiliary dropdown is then ignored.
        if (trooperGear.equippedArmor.secondaryEquipSlots >= 1)
        {
            trooperGear.supportEquip.Add(Indexes.auxSupportGear[auxSupportOneTemp]);
        }
        if (trooperGear.equippedArmor.secondaryEquipSlots >= 2)
        {
            trooperGear.supportEquip.Add(Indexes.auxSupportGear[auxSupportTwoTemp]);
        }
        // Hands the edited loadout to the display block so its readouts follow the new choice.
        statBlocks.Reassign(trooperGear);
    }

    /// <summary>
    /// Returns the dropdowns to trooperGear. After a Confirm, that means the applied choice rather
    /// than the gear first loaded.
    /// </summary>
    private void ResetChanges()
    {
        if (trooperGear != null)
        {
            ImportGear(trooperGear);
        }
    }
}
