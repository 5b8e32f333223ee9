/*
 * An ammo supply crate. Each use sets the reserve of the user's first two weapons to four
 * magazines' worth, for at most ten uses. SetFunctional switches it between an active physics
 * object with its sensor, and a disabled, kinematic object that cannot be carried.
 */
using UnityEngine;

public class SupplyBox : MonoBehaviour
{
    public GameObject sensor;
    private string category = "ammo";
    public bool mayCarry = true;
    private short uses = 10;
    private void Use(GameObject user)
    {
        // The user's weaponsList must hold at least two weapons.
        Weapon primaryUserWeapon = user.Control().actor.weaponsList[0];
        Weapon secondaryUserWeapon = user.Control().actor.weaponsList[1];
        if (category == "ammo")
        {
            // For example, a 30-round magazine sets the reserve to 120. The value replaces the old
            // reserve rather than adding to it, and is cast to short.
            primaryUserWeapon.reserveRounds = (short)(primaryUserWeapon.magazineCap * 4);
            secondaryUserWeapon.reserveRounds = (short)(secondaryUserWeapon.magazineCap * 4);
            uses--;
        }
    }

    public void TryUse(GameObject user)
    {
        // Once uses reach zero, further calls do nothing. The count drops only when the category
        // is ammo.
        if (uses > 0)
        {
            Use(user);
        }
    }

    public void SetFunctional(bool onOff)
    {
        BoxCollider2D boxCollider = gameObject.GetComponent<BoxCollider2D>();
        Rigidbody2D body = gameObject.GetComponent<Rigidbody2D>();

        if (!onOff)
        {
            sensor.SetActive(false);
            boxCollider.enabled = false;
            body.isKinematic = true;
            mayCarry = onOff;
        }
        else
        {
            sensor.SetActive(true);
            boxCollider.enabled = true;
            body.isKinematic = false;
            mayCarry = onOff;
        }
    }

    public void DoNothing() { }
}
