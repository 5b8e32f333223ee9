/*
 * Prepares the formation screen for the campaign player's party. On Start it labels two buttons
 * with the first squad's name and that squad's first position name, then keeps the party's squad
 * roster. PopulateSquadPlates reads that roster, so it depends on Initialize having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FormationGUI : MonoBehaviour
{
    public GameObject squadButtonPlate;
    public GameObject positionButtonPlate;
    public GameObject squadPanel;
    public GameObject positionPanel;

    private Roster activeRoster;
    public TextMeshProUGUI activeRenameTarget;

    public GameObject debugSquadButton;
    public GameObject debugPositionButton;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        DebugSetSquadButton();
        DebugSetPositionButton();

        activeRoster = Master.staticMaster.campaignMaster.playerParty.squadsList;
    }

    /// <summary>
    /// Needs the roster to hold at least one squad, and DebugSetPositionButton further needs that
    /// squad to hold a position. The label is the first TextMeshProUGUI found on the button or its
    /// children.
    /// </summary>
    void DebugSetSquadButton()
    {
        debugSquadButton.GetComponentInChildren<TextMeshProUGUI>().text = 
            Master.staticMaster.campaignMaster.playerParty.squadsList.squads[0].squadName;
    }

    void DebugSetPositionButton()
    {
        debugPositionButton.GetComponentInChildren<TextMeshProUGUI>().text =
            Master.staticMaster.campaignMaster.playerParty.squadsList.squads[0].positions[0].positionName;
    }

    void PopulateSquadPlates()
    {
        foreach (Squad toSelection in activeRoster.squads)
        {
            // Each plate is a new instance parented to the squad panel. Existing plates are not
            // removed here, so each call adds a full set again.
            TextMeshProUGUI toName = Instantiate(squadButtonPlate, squadPanel.transform).GetComponentInChildren<TextMeshProUGUI>();
            toName.text = toSelection.squadName;
        }
    }

    public void RenameButton(GameObject partner)
    {

    }

    void ClearSquad()
    {

    }
    void ClearPositions()
    {

    }

    void PopulatePositionButtons(Squad squadIn)
    {

    }

    void HandlePositionButtonClick(string position)
    {
        Debug.Log("Position Button Clicked: " + position);
    }
}
