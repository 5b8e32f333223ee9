using UnityEngine;
public class Explosion : MonoBehaviour
{
    public GameObject hostObject;
    public GameObject explosionSprite;
    public float flashDuration = 1f;
    public bool countdownFlash;
    private void Update()
    {
        if(countdownFlash)
        {
            // Once the countdown reaches zero the object is disabled, but flashDuration is not
            // reset here, so a reused object would disable again right away.
            flashDuration -= Time.deltaTime;
            if (flashDuration <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
    private void OnDisable()
    {
        Debug.LogWarning("Explosion concluded, reset to object pool");
    }
    public void Detonate()
    {
        Debug.LogWarning("Explosion triggered");
        explosionSprite.SetActive(true);
        countdownFlash = true;
        CalcDamage();
    }
    /// <summary>
    /// Everything with a control inside a 0.5 radius is hit once per collider with the host
    /// weapon's damage, with no falloff and no faction check.
    /// </summary>
    private void CalcDamage()
    {
        Vector2 rangeOrigin = gameObject.transform.position;


        float rangeRadius = 0.5f;


        // hostObject must carry an Unguided component, which supplies the weapon and shooter for
        // the damage.
        Weapon altWeapon = hostObject.GetComponent<Unguided>().hostWeapon;
        CombatEntity shootah = hostObject.GetComponent<Unguided>().shooter;

        Collider2D[] hits = Physics2D.OverlapCircleAll(rangeOrigin, rangeRadius);
        foreach (Collider2D uName in hits)
        {
            if (uName.gameObject.Control() != null)
            {
                uName.gameObject.Control().actor.GetHit(altWeapon, shootah);
            }
        }
    }
}
