/*
 * Colors a tile's renderer by elevation in five grey bands, from black below 20 to white at 80 and
 * above. This happens once, each time the component is enabled.
 */
using UnityEngine;

public class TileScripting : MonoBehaviour
{
    private Color[] colorGradient = { new Color(0,0,0,1),
                                      new Color(0.2f,0.2f,0.2f, 1),
                                      new Color(0.5f,0.5f,0.5f, 1),
                                      new Color(0.8f,0.8f,0.8f, 1),
                                      new Color(1,1,1,1) };

    public WorldTile assignedTile;
    public Renderer display;

    private void OnEnable()
    {
        BasicRenderTile();
    }

    private void BasicRenderTile()
    {
        // The bands are 80 and up, 60–79, 40–59, 20–39, and everything else. For example,
        // elevation 65 gives the 0.8 grey.
        if (assignedTile.elevation >= 80)
        {
            // Reading material gives this renderer its own material instance, so only this tile
            // changes color.
            display.material.color = colorGradient[4];
        }
        else if (assignedTile.elevation >= 60 && assignedTile.elevation <= 79)
        {
            display.material.color = colorGradient[3];
        }
        else if (assignedTile.elevation >= 40 && assignedTile.elevation <= 59)
        {
            display.material.color = colorGradient[2];
        }
        else if (assignedTile.elevation >= 20 && assignedTile.elevation <= 39)
        {
            display.material.color = colorGradient[1];
        }
        else
        {
            display.material.color = colorGradient[0];

        }
    }

    /// <summary>
    /// Uses the same bands but different colors. In the top two bands the first assignment is
    /// replaced at once by the gradient color. The 40–59 band is black, and anything below 20 is
    /// fully transparent.
    /// </summary>
    private void RenderTile()
    {
        if (assignedTile.elevation >= 80)
        {
            display.material.color = Color.white;
            display.material.color = colorGradient[4];
        }
        else if (assignedTile.elevation >= 60 && assignedTile.elevation <=79)
        {
            display.material.color = Color.grey;
            display.material.color = colorGradient[3];
        }
        else if (assignedTile.elevation >= 40 && assignedTile.elevation <= 59)
        {
            display.material.color = Color.black;
        }
        else if (assignedTile.elevation >= 20 && assignedTile.elevation <= 39)
        {
            display.material.color = colorGradient[1];
        }
        else
        {
            display.material.color = Color.clear;
        }
    }
}
