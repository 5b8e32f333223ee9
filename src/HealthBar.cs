using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Slider view of an entity's armour and health ratios.
/// </summary>
public class HealthBar : MonoBehaviour
{
    private CombatEntity wounded;
    public GameObject master;
    public Slider armorBar;
    public Slider healthBar;
    // Start is called before the first frame update
    void Start()
    {
        Assign();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateBars();
    }

    private void Assign()
    {
        wounded = master.Control().actor;

    }

    private void UpdateBars()
    {
        // If these are integer types the division truncates, giving 0 until the value is full; a
        // zero maximum also needs care.
        float armorPercentage = wounded.armor.durability[0] / wounded.armor.durability[1];
        float healthPercentage = wounded.hp[0] / wounded.hp[1];
        armorBar.value = armorPercentage;
        healthBar.value = healthPercentage;
    }
}
