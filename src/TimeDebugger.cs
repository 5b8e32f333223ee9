using UnityEngine;
using TMPro;

/// <summary>
/// Shows frame time and the player's firing timer.
/// </summary>
public class TimeDebugger : MonoBehaviour
{
    public TextMeshProUGUI timeDisplay;
    public TextMeshProUGUI weaponReload;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timeDisplay.text = Time.deltaTime.ToString();
        // Reads the battle's player token, which stays set when the trooper is down.
        weaponReload.text =
            BattleMaster.playerBattleToken.Control().GetComponent<FireControl>().firingTimer.ToString();
    }
}
