/*
 * Fills the equipment screen's readouts from a Loadout: weapon names, damage and range, armor
 * durability and reduction, and support gear names and descriptions. Each refresh takes the
 * loadout from optionsSet.trooperGear, replacing whatever Assign or Reassign stored in
 * displayedGear. Refresh runs on enable, on Start and whenever EquipmentSelection applies a change
 * through Reassign.
 */
using UnityEngine;
using TMPro;
public class EquipmentSelectionDisplays : MonoBehaviour
{
    public EquipmentSelection optionsSet;
    public Loadout displayedGear;

    public Weapon displayedPrimary;
    public TextMeshProUGUI weaponName;
    public TextMeshProUGUI weaponDamage;
    public TextMeshProUGUI weaponRange;

    public Weapon displayedSecondary;
    public TextMeshProUGUI secondaryWeaponName;
    public TextMeshProUGUI secondaryDamage;
    public TextMeshProUGUI secondaryRange;

    public Armor displayedArmor;
    public TextMeshProUGUI armorNameDisplay;
    public TextMeshProUGUI armorReductionDisplay;
    public TextMeshProUGUI armorDurabilityDisplay;

    public SupportEquip primaryEquip;
    public TextMeshProUGUI primaryEquipName;
    public TextMeshProUGUI primaryEquipDescription;

    public SupportEquip auxEquipOne;
    public TextMeshProUGUI auxEquipOneName;
    public TextMeshProUGUI auxEquipOneDescription;

    public SupportEquip auxEquipTwo;
    public TextMeshProUGUI auxEquipTwoName;
    public TextMeshProUGUI auxEquipTwoDescription;
    // Start is called before the first frame update
    void Start()
    {
        Assign();
    }

    private void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// Start runs after OnEnable on first activation, so this is a second refresh once the
    /// selection component may have imported its gear.
    /// </summary>
    private void Assign()
    {
        displayedGear = optionsSet.trooperGear;
        Refresh();
    }

    public void Reassign(Loadout setIn)
    {
        displayedGear = setIn;
        Refresh();
    }


    /// <summary>
    /// Does nothing while optionsSet or its trooperGear is null, so every label keeps its current
    /// text until gear is available.
    /// </summary>
    public void Refresh()
    {
        if (optionsSet != null) {
            if (optionsSet.trooperGear != null)
            {
                displayedGear = optionsSet.trooperGear;
                ResetArmor();
                ResetPrimaryWeapon();
                ResetSecondaryWeapon();
                // With no support items, all three support readouts keep their previous text. With
                // exactly one, both auxiliary readouts are blanked.
                if (optionsSet.trooperGear.supportEquip.Count >= 1)
                {
                    ResetPrimaryEquip();
                    // An auxiliary slot the loadout does not hold is shown blank.
                    if (optionsSet.trooperGear.supportEquip.Count >= 2)
                    {
                        ResetAuxOne();
                    }
                    else
                    {
                        auxEquipOneName.text = "";
                        auxEquipOneDescription.text = "";
                    }
                    if (optionsSet.trooperGear.supportEquip.Count >= 3)
                    {
                        ResetAuxTwo();
                    }
                    else
                    {
                        auxEquipTwoName.text = "";
                        auxEquipTwoDescription.text = "";
                    }
                }
            }
        }

    }

    /// <summary>
    /// Each Reset method reads displayedGear, so it must run only after Refresh has set that field.
    /// </summary>
    private void ResetArmor()
    {
        displayedArmor = displayedGear.equippedArmor;
        armorNameDisplay.text = displayedArmor.name;
        // Only the second durability element is shown. For example, durability {30, 50} displays
        // 50.
        armorDurabilityDisplay.text = displayedArmor.durability[1].ToString();
        armorReductionDisplay.text = displayedArmor.reduction.ToString();

    }

    private void ResetPrimaryWeapon()
    {
        displayedPrimary = displayedGear.primaryWeapon;
        weaponName.text = displayedPrimary.weaponName;
        weaponDamage.text = displayedPrimary.damage.ToString();
        weaponRange.text = displayedPrimary.range.ToString();
    }

    private void ResetSecondaryWeapon()
    {
        displayedSecondary = displayedGear.secondaryWeapon;
        secondaryWeaponName.text = displayedSecondary.weaponName;
        secondaryDamage.text = displayedSecondary.damage.ToString();
        secondaryRange.text = displayedSecondary.range.ToString();
    }

    private void ResetPrimaryEquip()
    {
        primaryEquip = displayedGear.supportEquip[0];
        primaryEquipName.text = primaryEquip.equipName;
        primaryEquipDescription.text = primaryEquip.description;
    }

    private void ResetAuxOne()
    {
        auxEquipOne = displayedGear.supportEquip[1];
        auxEquipOneName.text = auxEquipOne.equipName;
        auxEquipOneDescription.text = auxEquipOne.description;
    }

    private void ResetAuxTwo()
    {
        auxEquipTwo = displayedGear.supportEquip[2];
        auxEquipTwoName.text = auxEquipTwo.equipName;
        auxEquipTwoDescription.text = auxEquipTwo.description;
    }
}
