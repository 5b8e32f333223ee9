/*
 * Holds shared movement constants and empty movement helpers. rotationAdjust of -90 is added to
 * Atan2 angles so a sprite's up axis, not its right axis, points at the target.
 */
using UnityEngine;

public class Rules : MonoBehaviour
{
    //movement rules
    public static float standardMoveSpeed = 5f;
    public static float standardProjectSpeed = 10f;
    public static float rotationAdjust = -90;

    //movement methods
    public static void RotateTo(GameObject rotatee, Vector3 lookHere)
    {
        
    }

    public static void ScootForwardBackward(GameObject scooter, int direction)
    {
        
    }

    public static void SlideLeftRight(GameObject scooter, int direction)
    {

    }
}
