/*
 * Toggles tactical pause on each TacticalPauseBroadcast: it flips the static flag, shows or hides
 * the pause label, and sets time scale to 0 or 1. The first instance to run Start becomes
 * staticTactics, and any later instance destroys this component. A duplicate stays subscribed from
 * OnEnable until that destruction calls OnDisable.
 */
using UnityEngine;

public class TacticalMode : MonoBehaviour
{
    public GameObject pauseLabel;
    public static bool tacticalPause;
    public static TacticalMode staticTactics;
    void Start()
    {
        if (staticTactics == null)
        {
            staticTactics = this;
        }
        else
        {
            Destroy(this);
        }
    }

    void OnEnable()
    {
        Common.TacticalPauseBroadcast += SwitchPause;
    }


    void OnDisable()
    {
        Common.TacticalPauseBroadcast -= SwitchPause;
    }

    void SwitchPause()
    {
        if (tacticalPause)
        {
            tacticalPause = false;
            pauseLabel.SetActive(tacticalPause);
            Time.timeScale = 1f;
        }
        else {
            tacticalPause = true;
            pauseLabel.SetActive(tacticalPause);
            Time.timeScale = 0f;
        }
    }

    
}
