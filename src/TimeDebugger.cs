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
        // Looks the player up by name every frame, so it fails if no object with that name exists.
        weaponReload.text =
            GameObject.Find("PlayerMasterToken").Control().GetComponent<FireControl>().firingTimer.ToString();
    }
}
