/*
 * Switches between running the game, the formation screen and the main menu, keeping the current
 * choice in one static field. Each button toggles its own screen: pressing it while that screen is
 * up returns to RunGame, and otherwise it opens that screen. ReconsiderState then stops time for
 * any menu state and shows only the matching screen.
 */
using UnityEngine;

public class GUIMasterScript : MonoBehaviour
{
    public enum ActiveGUIElement
    {
        RunGame, //0
        Formation,//1
        MainMenu//2
    }
    /// <summary>
    /// Static and starting as RunGame. InGameMenu also writes it directly without calling
    /// ReconsiderState.
    /// </summary>
    public static ActiveGUIElement menuState;

    public GameObject mainMenu;
    public GameObject formationScreen;

    public void FormationButton()
    {
        if (menuState == ActiveGUIElement.Formation)
        {
            menuState = ActiveGUIElement.RunGame;
        }
        else
        {
            menuState = ActiveGUIElement.Formation;
        }

        ReconsiderState();
    }

    public void MainMenuButton()
    {
        if (menuState == ActiveGUIElement.MainMenu)
        {
            menuState = ActiveGUIElement.RunGame;
        }
        else
        {
            menuState = ActiveGUIElement.MainMenu;
        }

        ReconsiderState();
    }

    void ReconsiderState()
    {
        if (menuState != ActiveGUIElement.RunGame)
        {
            // A time scale of 0 halts time-scaled updates such as physics while any menu is open.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        switch (menuState)
        {
            case ActiveGUIElement.RunGame:
                ClearScreen();
                break;
            case ActiveGUIElement.Formation:
                // For example, pressing Formation while the main menu is up switches straight to
                // formation, hiding the main menu.
                FormationScreen();
                break;
            case ActiveGUIElement.MainMenu:
                MainMenuScreen();
                break;
            default:
                ClearScreen();
                break;
        }
    }

    void ClearScreen()
    {
        mainMenu.SetActive(false);
        formationScreen.SetActive(false);
    }

    void FormationScreen()
    {
        ClearScreen();
        formationScreen.SetActive(true);

    }

    void MainMenuScreen()
    {
        mainMenu.SetActive(true);
        formationScreen.SetActive(false);
    }
}
