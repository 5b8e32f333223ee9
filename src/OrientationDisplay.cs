using UnityEngine;
using TMPro;

public class OrientationDisplay : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI locationText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        AdjustLabels();
    }

    void OnEnable()
    {
        
    }

    /// <summary>
    /// The location label is left unchanged for scopes other than Planet and Space.
    /// </summary>
    void AdjustLabels()
    {
        nameText.text = "[Your Name Here]";

        if (Master.staticMaster.currentScope == Master.GameScale.Planet)
        {
            locationText.text = Master.staticMaster.campaignMaster.activePlanet.planetName;
        }
        else if(Master.staticMaster.currentScope == Master.GameScale.Space)
        {
            locationText.text = Master.staticMaster.campaignMaster.activeSystem.systemName;
        }
    }


}
