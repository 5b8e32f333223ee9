/*
 * Maps held keys to the WheeledMovement on wheeledGO: W accelerates, S reverses, Space brakes, and
 * A or D both call CalcSteering.
 */
using UnityEngine;

public class WheeledControls : MonoBehaviour
{
    GameObject wheeledGO = default;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void CalcAccelerationSteering()
    {
        if (Input.GetKey(KeyCode.W))
        {
            wheeledGO.GetComponent<WheeledMovement>().RequestAccelerate();
        }

        if(Input.GetKey(KeyCode.S))
        {
            wheeledGO.GetComponent<WheeledMovement>().RequestReverse();
        }

        if(Input.GetKey(KeyCode.Space))
        {
            wheeledGO.GetComponent<WheeledMovement>().RequestBrake();
        }

        // A and D share one call because CalcSteering reads the keys itself to choose the turn
        // direction.
        if (Input.GetKey(KeyCode.A))
        {
            wheeledGO.GetComponent<WheeledMovement>().CalcSteering();
        }
        if (Input.GetKey(KeyCode.D))
        {
            wheeledGO.GetComponent<WheeledMovement>().CalcSteering();
        }
    }
}
