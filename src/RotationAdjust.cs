using UnityEngine;

/// <summary>
/// Holds this object's world rotation at identity every frame, cancelling rotation from its parent.
/// </summary>
public class RotationAdjust : MonoBehaviour
{
    readonly Quaternion zeroPoint = Quaternion.Euler(0, 0, 0);
    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = zeroPoint;
    }
}
