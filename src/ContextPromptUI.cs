/*
 * Each frame, shows the "[e] to use" label while the player token's MonoControl holds an interact
 * object, and hides the label otherwise.
 */
using UnityEngine;
using TMPro;

public class ContextPromptUI : MonoBehaviour
{
    public GameObject interactObject;
    public GameObject textLabel;
    public TextMeshProUGUI captionText;

    void Update() {
        ScanForObject();
    }

    void ScanForObject() {
        if (BattleMaster.playerBattleToken.Control().interactObject != null) {
            captionText.text = "[e] to use";
            textLabel.Activate();
        } else {
            textLabel.SetActive(false);
        }
    }
}
