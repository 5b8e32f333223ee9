/*
 * Shows the player's primary weapon on a HUD panel each frame: its name, its reserve rounds, and
 * either a reload notice or a magazine count, with the panel color tracking how full the magazine
 * is. The player token is read from BattleMaster when the panel is enabled, so that token must
 * exist by then.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class WeaponPanelDisplay : MonoBehaviour
{
    #region General Indexing References
    public TextMeshProUGUI weaponLabel;
    public TextMeshProUGUI ammoCount;
    public TextMeshProUGUI reserveReadout;
    public Image panel;

    public GameObject playerToken;
    #endregion

    #region Monobahavior Methods
    private void OnEnable()
    {
        //Add the main character as the actor to display for
        playerToken = BattleMaster.playerBattleToken;
    }

    private void Update()
    {
        //Hook up all the UI GUI components to their appropriate display values from the primary weapon
        weaponLabel.text = playerToken.Control().actor.primaryWeapon.weaponName;
        reserveReadout.text = playerToken.Control().actor.primaryWeapon.reserveRounds.ToString();


        // ReloadingCheck resets the text colors to black when not reloading, and ColorStatus then
        // sets them white for an empty magazine, so this order decides the final text color.
        ReloadingCheck();
        ColorStatus();
    }
    #endregion

    #region Color Set Logic
    private void ColorStatus()
    {
        //Calculate a raw percentage to display visually, the player ammo level displayed by panel color
        float ammoPercent = ((float)playerToken.Control().actor.primaryWeapon.magazineRounds / (float) playerToken.Control().actor.primaryWeapon.magazineCap);

        // Example: 12 of 30 rounds gives 0.4, which is yellow; 6 of 30 gives 0.2, red; 30 of 30 is
        // white.
        if(ammoPercent == 1f)
        {
            panel.color = Color.white;
        }
        else if(ammoPercent >= 0.51f)
        {
            panel.color = Color.gray;
        }
        else if(ammoPercent > 0.3f && ammoPercent <= 0.5f)
        {
            panel.color = Color.yellow;
        }
        else if(ammoPercent > 0f && ammoPercent <= 0.3f)
        {
            panel.color = Color.red;
        }
        else if(playerToken.Control().actor.primaryWeapon.magazineRounds == 0)
        {
            panel.color = Color.black;
            ammoCount.color = Color.white;
            weaponLabel.color = Color.white;
            reserveReadout.color = Color.white;
        }
    }
    #endregion

    #region Display Handling
    private void ReloadingCheck()
    {
        //Mock text with the relevant ammo information
        string roundsLeft = playerToken.Control().actor.primaryWeapon.magazineRounds.ToString();
        string roundsMax = playerToken.Control().actor.primaryWeapon.magazineCap.ToString();
        string ammoString = "[ {0} of {1} ]";
        // Gives text such as "[ 12 of 30 ]", shown only while not reloading.
        ammoString = string.Format(ammoString, roundsLeft, roundsMax);

        if(playerToken.Control().actor.primaryWeapon.isReloading == true)
        {
            ammoCount.text = "--Reload--";
        }
        else
        {
            ammoCount.text = ammoString;

            ammoCount.color = Color.black;
            weaponLabel.color = Color.black;
            reserveReadout.color = Color.black;
        }
    }
    #endregion
}
