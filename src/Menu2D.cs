/*
 * Drives a 2D menu with a main panel toggled by one button and a games panel that can swap to a
 * slots panel. On-screen joysticks are shown only while the main panel is hidden. The blackjack,
 * poker and bingo buttons store the chosen scene on the player singleton and then load the loader
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu2D : MonoBehaviour
{
    public GameObject MainPanel;
    public GameObject GamesPanel;
    public GameObject SlotsPanel;
    public Button SwitchPanelButton;

    private bool isMainPanelActive;
    private bool isSlotsPanelActive;

    private Image joyLeft;
    private Image joyLeftBack;
    private Image joyRight;

    void Start()
    {
        // The joystick images are found by name, so a scene without these objects throws a
        // NullReferenceException here.
        joyLeft = GameObject.Find("MobileJoystickLeft").GetComponent<Image>();
        joyLeftBack = GameObject.Find("MobileJoystickLeftBackground").GetComponent<Image>();
        joyRight = GameObject.Find("MobileJoystickRight").GetComponent<Image>();

        SetJoysticks(false);

        SlotsPanel.SetActive(false);
        
        // isMainPanelActive starts false, so this first toggle opens the main panel and leaves the
        // joysticks hidden.
        SwitchMainPanel();
    }

    public void SwitchMainPanel()
    {
        // Every toggle returns to the games view, so the menu never reopens on the slots panel.
        SlotsPanel.SetActive(false);
        GamesPanel.SetActive(true);

        // Opening the menu hides the joysticks and plays ShowMenu and PanelShow; closing it shows
        // them and plays HideMenu.
        if (isMainPanelActive)
        {
            MainPanel.SetActive(false);
            isMainPanelActive = false;
            SetJoysticks(true);
            SwitchPanelButton.GetComponent<Animator>().SetTrigger("HideMenu");

        }
        else
        {
            MainPanel.SetActive(true);
            isMainPanelActive = true;
            SetJoysticks(false);
            SwitchPanelButton.GetComponent<Animator>().SetTrigger("ShowMenu");
            GamesPanel.GetComponent<Animator>().SetTrigger("PanelShow");
        }
    }

    public void BlackJackClick()
    {
        GameAnalitics.CurrentMode = GameAnalitics.GameMode.Mode2D;
        // All three games load the same loader scene, and only SceneToLoad differs between them.
        Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_BLACK_JACK;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
    }
    public void PokerClick()
    {
        GameAnalitics.CurrentMode = GameAnalitics.GameMode.Mode2D;
        Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_POKER;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
    }
    public void BingoClick()
    {
        GameAnalitics.CurrentMode = GameAnalitics.GameMode.Mode2D;
        Singleton<Gracz>.Instance.SceneToLoad = Settings.SCENE_BINGO;
        SceneManager.LoadScene(Settings.SCENE_LOADER);
    }

    public void SlotsClick()
    {
        // The games panel is hidden while slots are shown, and the back button reverses this and
        // replays PanelShow.
        GamesPanel.SetActive(false);
        SlotsPanel.SetActive(true);
        SlotsPanel.GetComponent<Animator>().SetTrigger("ShowPanel");
    }

    public void SlotsPanelBackButtonClick()
    {
        SlotsPanel.SetActive(false);
        GamesPanel.SetActive(true);
        GamesPanel.GetComponent<Animator>().SetTrigger("PanelShow");
    }

    private void SetJoysticks(bool isActive)
    {
        // Only the Image components are disabled, so the joystick GameObjects stay active but are
        // not drawn.
        joyLeft.enabled = isActive;
        joyLeftBack.enabled = isActive;
        joyRight.enabled = isActive;
    }
}
