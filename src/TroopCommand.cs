/*
 * When the N key is released, converts the mouse position to world space and raises
 * MoveToCoordinateBroadcast with it, provided any listener is subscribed.
 */
using UnityEngine;

public class TroopCommand : MonoBehaviour
{
    public delegate void CoordinateEvent(Vector3 location);
    public static event CoordinateEvent MoveToCoordinateBroadcast;

    void Update()
    {
        DebugIssueCommand();
    }


    void DebugIssueCommand()
    {
        Vector3 mouseLocation = Input.mousePosition;
        // With a perspective camera, a screen z of 0 maps to the camera's own position. An
        // orthographic camera's x and y ignore z.
        mouseLocation.z = 0;
        if (Input.GetKeyUp(KeyCode.N))
        {
            Debug.Log("Sending moveto command");
            mouseLocation = Camera.main.ScreenToWorldPoint(mouseLocation);
            // Invoking an event that has no subscribers would throw, so this check skips the call.
            if (MoveToCoordinateBroadcast != null)
            {
                Debug.Log("Broadcasting moveto command");
                MoveToCoordinateBroadcast(mouseLocation);
            }
        }
    }
}
