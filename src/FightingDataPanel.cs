/*
 * Shows an entity's primary weapon name and damage, plus its armor name and reduction. Each frame
 * it colors the two numbers red or white by comparing them with the player's gear. The entity is
 * the host object's Control() actor, fetched again on every enable before the text is written.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FightingDataPanel : MonoBehaviour
{
    public GameObject hostObject;
    public CombatEntity actor;

    public TextMeshProUGUI weaponLabel;
    public TextMeshProUGUI weaponDamageLabel;

    public TextMeshProUGUI secondaryWeaponLabel;
    public TextMeshProUGUI secondaryWeaponDamageLabel;

    public TextMeshProUGUI armorLabel;
    public TextMeshProUGUI armorMitigationLabel;
    
    // Start is called before the first frame update
    void Start()
    {
        // OnEnable runs before Start on first activation, so this assigns the same actor a second
        // time.
        actor = hostObject.Control().actor;
    }

    void OnEnable()
    {
        actor = hostObject.Control().actor;
        SetPrimaryText();
        SetArmorText();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateColors();
    }

    void UpdateColors()
    {
        // Damage turns red only when it is strictly greater than the player's armor reduction.
        // Equal values, such as damage 5 against reduction 5, stay white.
        if(actor.primaryWeapon.damage > BattleMaster.playerBattleToken.Control().actor.armor.reduction)
        {
            weaponDamageLabel.color = Color.red;
        }
        else
        {
            weaponDamageLabel.color = Color.white;
        }
        // Reduction turns red only when it strictly exceeds the player's primary weapon damage.
        if(actor.armor.reduction > BattleMaster.playerBattleToken.Control().actor.primaryWeapon.damage)
        {
            armorMitigationLabel.color = Color.red;
        }
        else
        {
            armorMitigationLabel.color = Color.white;
        }
    }

    void SetPrimaryText()
    {
        weaponLabel.text = actor.primaryWeapon.weaponName;
        weaponDamageLabel.text = actor.primaryWeapon.damage.ToString();
    }

    void SetArmorText()
    {
        armorLabel.text = actor.armor.name;
        armorMitigationLabel.text = actor.armor.reduction.ToString();
    }
}
