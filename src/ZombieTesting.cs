/*
 * Spawns an armed enemy from zombiePrefab every ten seconds of scaled time, filling its loadout
 * from the Indexes tables before activating it.
 */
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

        blank.Control().actor.weaponsList.Add(Indexes.weapons["Assault Rifle"].Clone());
        blank.Control().actor.weaponsList.Add(Indexes.weapons["Pistol"].Clone());
        blank.Control().actor.armor = Indexes.armors["Light Recon Suit"].Clone();
        blank.Control().actor.factionOwnerName = "enemyFaction";

        // Initialize runs after the weapons, armor and faction are set; the first weapon added,
        // the rifle, becomes primary.
        blank.Control().actor.Initialize();

        blank.Control().actor.primaryWeapon = blank.Control().actor.weaponsList[0];

        blank.Activate();
    }
}
