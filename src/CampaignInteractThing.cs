using UnityEngine;

public abstract class CampaignInteractThing : MonoBehaviour
{
    public bool playerNearby;

    public string displayName;

    void Start()
    {
        UpdateName();
    }
    void Update()
    {
        ScanEntry();
    }

    /// <summary>
    /// Any collider entering counts, not only the player's.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        playerNearby = true;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        playerNearby = false;
    }

    /// <summary>
    /// The frame of the last switch, so that one E press makes one switch.
    /// </summary>
    static int entryFrame = -1;

    public void ScanEntry()
    {
        if (playerNearby && Input.GetKeyDown(KeyCode.E) && entryFrame != Time.frameCount)
        {
            Debug.Log("E key pressed, ScanEntry thinking...");
            if (Master.Scale == Master.GameScale.Space)
            {
                Debug.Log("Scale is space...");
                // In space only a planet makes itself the active planet. The GameObject name is
                // used as the planetsList key, so space planets must keep their planet name.
                if (!(this is PlanetMono))
                {
                    return;
                }
                entryFrame = Time.frameCount;
                Master.staticMaster.campaignMaster.activePlanet = Master.staticMaster.campaignMaster.activeSystem.planetsList[gameObject.name];
                SceneControl.SceneControlLogic();
            }
            else
            {
                Debug.Log("Scale is not space...");
                entryFrame = Time.frameCount;
                SceneControl.SceneControlLogic();
            }
        }
    }

    protected abstract void UpdateName();
}
