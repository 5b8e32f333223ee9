using UnityEngine;

public class ZombieTesting : MonoBehaviour
{
    public GameObject zombiePrefab;
    float time = 0f;
    
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;

        if (time > 10f)
        {
            SpawnHostile();
            time = 0f;
        }
    }

    private void SpawnHostile()
    {
        //MockingBoss references
        GameObject blank = Instantiate(zombiePrefab);

        blank.Control().actor.weaponsList.Add(Indexes.weapons["t1 standard assault rifle"].Clone());
        blank.Control().actor.weaponsList.Add(Indexes.weapons["t1 standard pistol"].Clone());
        blank.Control().actor.armor = Indexes.armors["Debug Suit"].Clone();
        blank.Control().actor.factionOwnerName = "enemyFaction";

        blank.Control().actor.Initialize();

        blank.Control().actor.primaryWeapon = blank.Control().actor.weaponsList[0];

        blank.Activate();
    }
}
