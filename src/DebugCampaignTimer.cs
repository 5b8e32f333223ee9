/*
 * Fires Common's spawn broadcast every 30 seconds. counter is static, so all instances together
 * fire at most eight times, at counts 0 through 7.
 */
using UnityEngine;

public class DebugCampaignTimer : MonoBehaviour
{
    public float seconds;
    public static byte counter = 0;
    public readonly float timeOut = 30f;

    void Update()
    {
        Tick();
        CalcSpawnForce();
    }

    void CalcSpawnForce()
    {
        if (seconds >= timeOut && counter <= 7)
        {
            Common.FireSpawnBroadcast();
            seconds = 0;
            counter++;
        }
    }

    void Tick()
    {
        seconds += Time.deltaTime;
    }
}
