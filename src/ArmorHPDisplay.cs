/*
 * Displays the player's armor durability and HP as "current/max" text, rebuilding both readouts
 * every frame. The player token is taken from BattleMaster on each enable.
 */
using UnityEngine;
using TMPro;

public class ArmorHPDisplay : MonoBehaviour
{
    public TextMeshProUGUI armorReadout;
    public TextMeshProUGUI hpReadout;

    public GameObject playerToken;

    // Start is called before the first frame update
    void Start()
    {
        
    }


    void OnEnable()
    {
        
        playerToken = BattleMaster.playerBattleToken;
    }

    void OnDisable()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        // The first element goes before the slash and the second after it. For example, durability
        // {30, 50} shows "Armor: 30/50".
        string armorText = playerToken.Control().actor.armor.durability[0].ToString() + "/" +
            playerToken.Control().actor.armor.durability[1].ToString();
        string hpText = playerToken.Control().actor.hp[0].ToString() + "/" +
            playerToken.Control().actor.hp[1].ToString();

        armorReadout.text = "Armor: " + armorText;
        hpReadout.text = "HP: " + hpText;

    }

}
