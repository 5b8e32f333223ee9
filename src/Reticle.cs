/*
 * Moves the reticle to the mouse's world position each frame, lets H toggle the system cursor, and
 * scales the reticle with the player's current weapon recoil.
 */
using UnityEngine;

public class Reticle : MonoBehaviour
{
    public bool showMouse = true;
    public float scaleDisplayFactor = 4;
    private Vector3 mouse;
    void Start()
    {
        Cursor.visible = showMouse;
    }

    // Update is called once per frame
    void Update()
    {
        Follow();
        ToggleMouse();
        DebugRecoilScale();
    }
    private void Follow()
    {
        mouse = Input.mousePosition;
        mouse.z = 0;
        // The result's z is forced to 0, so the reticle sits on the z = 0 plane.
        var position = Camera.main.ScreenToWorldPoint(mouse  );
        position.z = 0;
        gameObject.transform.position = position;
    }
    
    private void ToggleMouse()
    {
        if(Input.GetKeyUp(KeyCode.H))
        {
            if (showMouse)
            {
                showMouse = false;
            }
            else if (!showMouse)
            {
                showMouse = true;
            }
            Cursor.visible = showMouse;
        }
    }
    
    private void DebugRecoilScale()
    {
        float baseSize = 1f;
        float recoiled = Extensions.Control(BattleMaster.playerBattleToken).actor.primaryWeapon.currentRecoil;
        // Scale grows linearly: factor 4 and recoil 0.25 give 1 + 4 × 0.25 = 2.
        float newSize = baseSize + (scaleDisplayFactor * recoiled);
        gameObject.transform.localScale = new Vector3(newSize, newSize, newSize);
    }
}
