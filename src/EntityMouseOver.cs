/*
 * Shows or hides an entity's status bars and info panels based on two flags: whether the cursor is
 * over the entity's own 2D collider, and whether tactical pause is on. Each frame it first
 * raycasts at the cursor, then sets both objects from the two flags. The paused flag starts false
 * and flips on every TacticalPauseBroadcast received while the component is enabled.
 */
using UnityEngine;

public class EntityMouseOver : MonoBehaviour
{
    public GameObject statusBars;
    public GameObject infoPanels;

    private bool mouseOver;
    private bool paused;
    // Update is called once per frame
    void Update()
    {
        SenseMouseOver();
        SetStatus();
    }

    void OnEnable()
    {
        Common.TacticalPauseBroadcast += TogglePaused;
    }

    void OnDisable()
    {
        Common.TacticalPauseBroadcast -= TogglePaused;
    }

    void TogglePaused()
    {
        if (paused)
        {
            paused = false;
        }
        else
        {
            paused = true;
        }
    }

    void SenseMouseOver()
    {
        Vector3 mouseLocation = Input.mousePosition;
        Vector2 mouseOverRayCast = Camera.main.ScreenToWorldPoint(mouseLocation);
        // A ray with zero direction reports the collider lying at the origin point itself, so this
        // works as a point test at the cursor's world position.
        RaycastHit2D hit = Physics2D.Raycast(mouseOverRayCast, Vector2.zero);

        // Over this entity's own collider only; another collider under the cursor ends the hover.
        if (hit.collider != null)
        {
            mouseOver = hit.collider.gameObject == gameObject;
        }
        else
        {
            mouseOver = false;
        }
    }

    void SetStatus()
    {
        // When unpaused, the bars follow the hover and the panels stay hidden. When paused, the
        // bars always show and the panels follow the hover. This line already gives the panels
        // their final state, and the branches below set the same value again.
        infoPanels.SetActive(paused && mouseOver);

        if (!paused)
        {
            if (mouseOver)
            {
                statusBars.SetActive(true);
            }
            else if (!mouseOver)
            {
                statusBars.SetActive(false);
            }
            infoPanels.SetActive(false);
        } 
        else if (paused)
        {
            statusBars.SetActive(true);
            if (mouseOver)
            {
                infoPanels.SetActive(true);
            }
            else if (!mouseOver)
            {
                infoPanels.SetActive(false);
            }
        }
    
    }
}
