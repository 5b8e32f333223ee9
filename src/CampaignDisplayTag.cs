/*
 * Shows hostObject's CampaignInteractThing display name, visible only while this object's own
 * SpriteRenderer is on. It resets the anchor's rotation every frame so the label stays upright
 * when its parent turns.
 */
using TMPro;
using UnityEngine;

public class CampaignDisplayTag : MonoBehaviour
{
    readonly Quaternion zeroPoint = Quaternion.Euler(0, 0, 0);
    public GameObject hostObject;
    public TextMeshProUGUI labelText;
    public Transform anchor;

    public string displayName;

    void Start()
    {
    }

    void Update()
    {
        if (gameObject.gameObject.GetComponent<SpriteRenderer>().enabled)
        {
            labelText.alpha = 1;
        }
        else
        {
            labelText.alpha = 0;
        }

        labelText.text = hostObject.GetComponent<CampaignInteractThing>().displayName;

        ResetRotation();
    }

    void ResetRotation()
    {
        anchor.transform.rotation = zeroPoint;
    }
}
