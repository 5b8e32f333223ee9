/*
 * Picks the armor and weapon sprites for one combat unit from SpriteCan by matching item names.
 * OnEnable takes the actor from actorHost's control before Start runs, so the first sprite
 * assignment has an actor to read. The weapon sprite is refreshed every frame, so a weapon change
 * shows up at once.
 */
using UnityEngine;

public class CombatRendering : MonoBehaviour
{
    public GameObject actorHost;
    public SpriteRenderer armoredHost;
    public SpriteRenderer weaponAnchor;
    public CombatEntity actor;
    private void OnEnable()
    {
        AssignActor();
    }
    private void Start()
    {
        AssignArmorSprite();
        AssignWeaponSprite();
    }
    private void Update()
    {
        AssignWeaponSprite();
    }
    private void AssignActor()
    {
        actor = actorHost.Control().actor;
    }

    private void AssignArmorSprite()
    {
        string armorNameString = actor.armor.name;

        switch (armorNameString)
        {
            case ("Medium Combat Suit"):
                armoredHost.sprite = SpriteCan.sprites.armorSprites[1];
                break;

            case ("Heavy Assault Suit"):
                armoredHost.sprite = SpriteCan.sprites.armorSprites[2];
                break;

            case ("Basic Power Armor"):
                armoredHost.sprite = SpriteCan.sprites.armorSprites[3];
                break;

            case ("Light Recon Suit"):
            // Light Recon Suit and any unrecognised armor name both use sprite 0.
            default:
                armoredHost.sprite = SpriteCan.sprites.armorSprites[0];
                break;
        }
    }

    private void AssignWeaponSprite()
    {
        string weaponNameString = actor.primaryWeapon.weaponName;

        // Pistol and unlisted names leave the weapon sprite as it was; Precision Rifle and HMG
        // share sprite 2.
        switch (weaponNameString)
        {
            case ("Pistol"):
                break;

            case ("Assault Rifle"):
                weaponAnchor.sprite = SpriteCan.sprites.weaponSprites[0];
                break;

            case ("SMG"):
                weaponAnchor.sprite = SpriteCan.sprites.weaponSprites[1];
                break;

            case ("Precision Rifle"):
                weaponAnchor.sprite = SpriteCan.sprites.weaponSprites[2];
                break;

            case ("HMG"):
                weaponAnchor.sprite = SpriteCan.sprites.weaponSprites[2];
                break;

            case ("LMG"):
                weaponAnchor.sprite = SpriteCan.sprites.weaponSprites[3];
                break;
        }
    }
}
