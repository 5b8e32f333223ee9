/*
 * Each frame, shows the panel exactly when TacticalMode's static pause flag is set.
 */
using UnityEngine;

public class TacticalPauseScreenPanel : MonoBehaviour
{
    public GameObject hidingPanel;
    
    void Update()
    {
        hidingPanel.SetActive(TacticalMode.tacticalPause);
    }
}
