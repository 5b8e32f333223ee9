using System.Collections.Generic;
using UnityEngine;

public class SpriteCan : MonoBehaviour
{
    //Object references into lists based on archetypes
    public List<Sprite> weaponSprites = new List<Sprite>();
    public List<Sprite> armorSprites = new List<Sprite>();
    public List<Sprite> projectileSprites = new List<Sprite>();

    #region Singleton Check
    public static SpriteCan sprites; //Static reference to this

    // Use this for initialization
    void Start()
    {
        Debug.Log("Sprite can waking...");

        // The reference is set in Start, so a script reading SpriteCan.sprites in Awake sees null.
        // A duplicate removes only its component.
        if (sprites == null)
        {
            sprites = this;
        }
        else
        {
            Destroy(this);
        }
    }

    #endregion
}
