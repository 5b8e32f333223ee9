/*
 * A named set of four scene object references for focus points, with no logic.
 */
using UnityEngine;

[System.Serializable]
public class Objective
{
  public string name;
  public GameObject hostileFocus;
  public GameObject friendFocus;
  public GameObject coverFocus;
  public GameObject otherFocus;
}
