/*
 * Handles the in-game menu buttons: new, load, save, resume and quit. Saving fires the serialize
 * flare, calls Save with 0 and the current save file, and greys out the button. It saves at most
 * once per enable, because the flag is cleared only in OnEnable.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{

    Color fadeout = new Color(0.39f, 0.39f, 0.39f, 1);
    public TextMeshProUGUI saveLabel;
    public Image saveButtonRendering;
    private bool gameSaved = false;

    void OnEnable()
    {
        gameSaved = false;
        ResetSaveButton();
    }

    public void NewGameButton()
    {
        // Creates a new save file, then loads the game the same way the load button does.
        Master.staticMaster.RequestFileGenesis();
        LoadGameButton();
    }
    public void LoadGameButton()
    {
        GUIMasterScript.menuState = GUIMasterScript.ActiveGUIElement.RunGame;
        SceneControl.LoadGameRequest();
    }

    public void SaveGameButton()
    {

        if (!gameSaved)
        {
            Common.FireSerializeFlare();
            Master.staticMaster.dataStream.Save(0, Master.staticMaster.saveFile);
            Debug.Log("Game saved!");
            gameSaved = true;
            UpdateSaveButton();
        }
    }

    void UpdateSaveButton()
    {
        saveLabel.text = "Saved!";
        saveButtonRendering.color = fadeout;
    }

    void ResetSaveButton()
    {
        saveLabel.text = "Save Game";
        saveButtonRendering.color = Color.white;
    }

    public void ResumeButton()
    {
        // Restores time and menu state directly rather than through
        // GUIMasterScript.ReconsiderState, then hides only this menu.
        Time.timeScale = 1;
        GUIMasterScript.menuState = GUIMasterScript.ActiveGUIElement.RunGame;
        this.gameObject.SetActive(false);
        
    }
    public void CloseButton()
    {
        Application.Quit();
    }
}
