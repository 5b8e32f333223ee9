/*
 * Moves a vehicle along its local up axis at the speed in accelerationCurrent, which callers
 * raise, lower or brake. Positive speed drives forward and negative speed reverses. FixedUpdate
 * applies the move, and both Update and FixedUpdate call SpeedDecay, so speed drains in each.
 * Steering turns the object about its z axis in proportion to speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class WheeledMovement : MonoBehaviour
{
    public GameObject fireControl;
    public List<GameObject> turrets = new List<GameObject>();

    public float accelerationCurrent;
    public float accelerationCap = 5.0f;
    public float steerPower;
    #region Monobehavior Methods
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        ScanControls();
    }

    private void FixedUpdate()
    {
        // Translate works in local space by default, so the vehicle moves along its own facing by
        // speed times the time step.
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * accelerationCurrent, 0));
        SpeedDecay();
    }
    #endregion

    #region Broadcast Methods
    public void RequestAccelerate()
    {
        Accelerate();
    }

    public void RequestReverse()
    {
        Reverse();
    }

    public void RequestBrake()
    {
        if(accelerationCurrent > 0)
        {
            // Braking pulls speed toward zero at 5 per second, then snaps it to 0 within ±1.
            // Example: 1.05 with a step of 0.1 drops to 0.95 and is zeroed.
            accelerationCurrent -= Time.deltaTime * 5.0f;
        }

        if (accelerationCurrent < 0)
        {
            accelerationCurrent += Time.deltaTime * 5.0f;
        }

        if((accelerationCurrent <= 1f) && (accelerationCurrent >= -1f))
        {
            accelerationCurrent = 0;
        }
    }

    public void RequestGetOut()
    {

    }
    #endregion

    #region Input Methods
    private void ScanControls()
    {
        SpeedDecay();
    }

    public void CalcSteering()
    {
        // The turn rate scales with speed, so there is no steering at zero. In reverse the sign of
        // steerPower flips, and the negative speed flips it back: with steerPower 2 and speed -1,
        // A still gives +2.
        if((accelerationCurrent > 0) && SteeringPermitted())
        {
            if(Input.GetKey(KeyCode.A))
            {
                transform.Rotate(new Vector3(0,0, steerPower) * (accelerationCurrent));
            }

            if(Input.GetKey(KeyCode.D))
            {
                transform.Rotate(new Vector3(0,0, -steerPower) * (accelerationCurrent));
            }
        }

        else if((accelerationCurrent < 0) && SteeringPermitted())
        {
            if(Input.GetKey(KeyCode.A))
            {
                transform.Rotate(new Vector3(0,0, -steerPower) * (accelerationCurrent));
            }

            if(Input.GetKey(KeyCode.D))
            {
                transform.Rotate(new Vector3(0,0, steerPower) * (accelerationCurrent));
            }
        }
    }
    #endregion

    #region Motion Methods
    private void Accelerate()
    {
        // Adds 3 per second while under the cap; the check comes before the add, so one step can
        // pass the cap slightly.
        if(accelerationCurrent < accelerationCap)
        {
            accelerationCurrent += Time.deltaTime * 3.0f;
        }
    }

    private void Reverse()
    {
        // Reverse is limited to half the cap: with accelerationCap 5, speed stops falling at -2.5.
        if(accelerationCurrent > -(0.5 * accelerationCap))
        {
            accelerationCurrent -= Time.deltaTime * 3.0f;
        }
    }

    private bool SteeringPermitted()
    {
        if(Input.GetKey(KeyCode.A) | Input.GetKey(KeyCode.D))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Drains speed by 1 per second toward zero from either side.
    /// </summary>
    private void SpeedDecay()
    {
        if(accelerationCurrent > 0)
        {
            accelerationCurrent -= Time.deltaTime;
        }
        if(accelerationCurrent < 0)
        {
            accelerationCurrent += Time.deltaTime;
        }
    }
    #endregion
}
