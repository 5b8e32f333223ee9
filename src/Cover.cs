/*
 * Tints the cover by its host's armor damage percent while displayData is on. FadeLogic switches
 * display on or off, and turning it off puts back the color read at Awake.
 */
using UnityEngine;

public class Cover : MonoBehaviour
{
    public GameObject hostObject;
    public Renderer rendering;
    public Color naturalColor;
    public readonly float opacity = 0.25f;
    public bool displayData;

    void Awake() {
        // Read before any tinting so that FadeLogic(false) can restore it.
        naturalColor = rendering.material.color;
    }
    void Update() {
        if (displayData) {
            RenderColor();
        }
    }

    public void FadeLogic(bool enterExit) {
        displayData = enterExit;
        if (!displayData) {
            rendering.material.color = naturalColor;
        }
    }

    void RenderColor() {
        Color color = new Color();
        // Example: 0.3 is below 0.51 but at least 0.11, so the cover turns yellow at alpha 0.25.
        float value = hostObject.gameObject.Control().actor.armor.DamagePercent();
        // A value of 1 and 0.51 or above both give green. From 0.11 up to 0.51 gives yellow and
        // anything below gives red.
        if (value == 1) {
            color = new Color(Color.green.r, Color.green.g, Color.green.b, opacity);
        } else if (value >= 0.51f) {
            color = Color.green;
            color.a = opacity;
        } else if (value >= 0.11f) {
            color = Color.yellow;
            color.a = opacity;
        } else {
            color = Color.red;
            color.a = opacity;
        }
        rendering.material.color = color;
	}
}
