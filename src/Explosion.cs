using UnityEngine;
public class Explosion : MonoBehaviour
{
    public GameObject hostObject;
    public GameObject explosionSprite;
    public float flashDuration = 1f;
    public bool countdownFlash;
    float flashLeft;
    private void Update()
    {
        if(countdownFlash)
        {
            // Each detonation counts down a full flashDuration, so a reused object flashes again.
            flashLeft -= Time.deltaTime;
            if (flashLeft <= 0)
            {
                countdownFlash = false;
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
        flashLeft = flashDuration;
        countdownFlash = true;
        CalcDamage();
    }
    /// <summary>
    /// Everything with a control inside a 0.5 radius is hit once with the host weapon's damage,
    /// with no falloff and no faction check.
    /// </summary>
    private void CalcDamage()
    {
        Vector2 rangeOrigin = gameObject.transform.position;


        float rangeRadius = 0.5f;


        // hostObject must carry an Unguided component, which supplies the weapon and shooter for
        // the damage.
        Weapon hostWeapon = hostObject.GetComponent<Unguided>().hostWeapon;
        CombatEntity shooter = hostObject.GetComponent<Unguided>().shooter;

        Collider2D[] hits = Physics2D.OverlapCircleAll(rangeOrigin, rangeRadius);
        var struck = new System.Collections.Generic.List<MonoControl>();
        foreach (Collider2D hit in hits)
        {
            if (hit.gameObject.Control() != null && Common.TryAdd(hit.gameObject.Control(), struck))
            {
                hit.gameObject.Control().actor.GetHit(hostWeapon, shooter);
            }
        }
    }
}
