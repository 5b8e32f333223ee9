/*
 * Spawns a copy of enemySpawns[0] each time 3 seconds of frame time pile up, moved by a random
 * offset in x and y.
 */
using UnityEngine;

public class Director : MonoBehaviour
{
    public GameObject[] enemySpawns;
    public float time;
    public float spawnCountdown;
    public float spawnCount;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time = time + Time.deltaTime;
        spawnCountdown = spawnCountdown + Time.deltaTime;
        // Spawn resets the counter to 0, so any surplus is dropped: 3.02 starts over at 0, not
        // 0.02.
        if (spawnCountdown >= 3)
        {
            Spawn();
        }
    }

    void Spawn()
    {
        short pathMin = -100;
        short pathMax = 100;
        Vector3 enemyPath = new Vector3();
        // Range gets int arguments here, so each offset is a whole number from -100 to 99.
        enemyPath.x = UnityEngine.Random.Range(pathMin, pathMax);
        enemyPath.y = UnityEngine.Random.Range(pathMin, pathMax);
        enemyPath.z = 0;
        GameObject newEnemy = Instantiate(enemySpawns[0]);
        // Translate moves relative to the new object's own rotation.
        newEnemy.transform.Translate(enemyPath);
        newEnemy.SetActive(true);
        spawnCountdown = 0;
    }
}
