/*
 * Destroys its own GameObject after thirty seconds of frame time.
 */
using UnityEngine;

public class BulletCasing : MonoBehaviour
{
    float timer = 30f;
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
