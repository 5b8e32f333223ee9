/*
 * Each frame, watches for Space to toggle tactical pause. It fires the pause flare either way,
 * then sets Time.timeScale to 1 when TacticalMode.tacticalPause is set and to 0 otherwise. Here
 * the flag is only read, never changed.
 */
using UnityEngine;

public class PrimaryControls : MonoBehaviour
{
  public enum ControlPattern
  {
    foot,
    wheeled,
    tank,
    aircraft,
  }

  public ControlPattern controlPattern;
  public GameObject fireControl;

  public WheeledMovement wheeledMaster;

  public bool isPaused;


  void Update()
  {
    ScanTacticalPause();
  }

  void ScanTacticalPause()
  {
    if (Input.GetKeyDown(KeyCode.Space))
    {
      if (TacticalMode.tacticalPause)
      {
        Common.FireTacticalPauseFlare();
        Time.timeScale = 1f;
      }
      else
      {
        Common.FireTacticalPauseFlare();
        Time.timeScale = 0f;
      }

    }
  }
}
