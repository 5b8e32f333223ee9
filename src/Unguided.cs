/*
 * Moves a fired round, applies its weapon's damage on contact, and removes or explodes it at the
 * end. Start colours the round by shooter and records the origin. FixedUpdate flies it along its
 * local up axis, and Update retires it once the distance travelled reaches the weapon's range.
 * Contacts with units of the shooter's faction are ignored. Other contacts either detonate an
 * attached Explosion or hit the target and destroy the round, and cover can let the round pass.
 */
using UnityEngine;

public class Unguided : MonoBehaviour, IRecycle
{
    /// <summary>
    /// Set false on detonation, which stops both movement and the range check while the Explosion
    /// plays out.
    /// </summary>
    public bool liveRound = true;
    public GameObject originPool;
    public Weapon hostWeapon;
    public CombatEntity shooter;
    public Renderer rendering;
    public Vector2 origin;
    void Start()
    {
        SetColor();
        liveRound = true;
        origin = transform.position;
    }
    void Update()
    {
        if(liveRound)
        {
            Deteriorate();
        }
    }
    void FixedUpdate()
    {
        if (liveRound)
        {
            FlyForward();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.LogWarning("Contact");
        Debug.LogWarning("Hit: " + collision.gameObject.name);
        HitSomethingLogic(collision);
        Debug.LogWarning(hostWeapon.weaponName + " round concluded");
    }
    private void FlyForward()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so each step moves the round
        // its velocity times that step.
        gameObject.transform.Translate(new Vector3(0, Time.deltaTime * hostWeapon.velocity, 0));
    }
    private void OnDestroy()
    {
        Debug.LogWarning("Round destroyed");
    }

    private void SetColor()
    {
        // Blue marks rounds fired by the player's battle token actor; red marks rounds from every
        // other shooter.
        if (shooter == BattleMaster.playerBattleToken.Control().actor)
        {
            rendering.material.color = Color.blue;
        }
        else
        {
            rendering.material.color = Color.red;
        }
    }
    private void HitSomethingLogic(Collider2D collision)
    {
        if (collision.gameObject.Control() != null)
        {
            if (collision.gameObject.Control().actor.factionOwnerName != shooter.factionOwnerName)
            {
                Debug.LogWarning("Hit: " + collision.name);
                Debug.LogWarning("This entity is not allied");

                // Why separate this? Explosion triggers if round contacts anything while explosive.
                // > Thus, it's an anti-cover feature. Not just anti-armor.
                if (collision.gameObject.Control().actor.archetype == CombatEntity.EntityArchetype.CoverObject)
                {
                    // Random.Range with ints gives 0 to 99. If coverMitigationChance were 0.3,
                    // rolls 31 to 99 would pass through the cover and rolls 0 to 30 would stop the
                    // round.
                    if (Random.Range(0, 100) > Indexes.coverMitigationChance * 100)
                    {
                        // From here on, collisions between this round and the cover are ignored,
                        // so the round keeps flying.
                        Physics2D.IgnoreCollision(gameObject.GetComponent<Collider2D>(), collision.gameObject.GetComponent<Collider2D>());
                    }
                    else if (MayExplode())
                    {
                        StartExplosion();
                    }
                    else
                    {
                        collision.gameObject.Control().actor.GetHit(hostWeapon, shooter);
                        Destroy(gameObject);
                    }
                }
                else if (MayExplode())
                {
                    StartExplosion();
                }
                else
                {
                    collision.gameObject.Control().actor.GetHit(hostWeapon, shooter);
                    Destroy(gameObject);
                }
            }
            if (collision.gameObject.Control().actor.factionOwnerName == shooter.factionOwnerName)
            {
                Debug.LogWarning("Collision is friendly, ignoring");
            }
        }
    }

    private bool MayExplode()
    {
        if (gameObject.GetComponent<Explosion>() != null)
        {
            return true;
        }
        return false;
    }

    private void StartExplosion()
    {
        // The round is hidden but not destroyed; the Explosion component deactivates the object
        // when its flash ends.
        rendering.enabled = false;

        gameObject.GetComponent<Explosion>().Detonate();
        liveRound = false;
    }

    public void Recycle(GameObject projectile, GameObject homeLocation)
    {
        // Returns a round to its pool inactive, copying the home object's position and rotation.
        projectile.SetActive(false);
        projectile.gameObject.transform.position = homeLocation.transform.position;
        projectile.gameObject.transform.rotation = homeLocation.transform.rotation;
    }

    private void Deteriorate()
    {
        if (Vector3.Distance(origin, gameObject.transform.position) >= hostWeapon.range)
        {
            if (MayExplode())
            {
                StartExplosion();
            }
            else
            {
                Destroy(gameObject);
            }
            Debug.LogWarning("Round deteriorated");
        }
    }
}
