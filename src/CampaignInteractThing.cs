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

    public void ScanEntry()
    {
        if (playerNearby && Input.GetKeyDown(KeyCode.E))
        {
            Debug.Log("E key pressed, ScanEntry thinking...");
            if (Master.Scale == Master.GameScale.Space)
            {
                Debug.Log("Scale is space...");
                // The GameObject name is used as the planetsList key, so space planets must keep
                // their planet name; a mismatch throws KeyNotFoundException.
                Master.staticMaster.campaignMaster.activePlanet = Master.staticMaster.campaignMaster.activeSystem.planetsList[gameObject.name];
                SceneControl.SceneControlLogic();
            }
            else
            {
                Debug.Log("Scale is not space...");
                SceneControl.SceneControlLogic();
            }
        }
    }

    protected abstract void UpdateName();
}
