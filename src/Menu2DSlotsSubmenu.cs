/*
 * Wires the 2D menu's six slot-machine buttons each time this panel is enabled. SetupButtons
 * clears every button's click listeners. Each per-machine setup then asks Gracz.Instance whether
 * that machine is unlocked, shows or hides the button's lock overlay with the required level, and
 * attaches one of two handlers. A click on an unlocked machine records the chosen scene and hands
 * off to the loader scene. A click on a locked machine opens a dialog and switches the menu's main
 * panel. Classic is not checked for unlocking, and its lock overlay is left as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu2DSlotsSubmenu : MonoBehaviour {

  
    public Menu2D Menu2dController;
    public Button Classic;
    public Button Egypt;
    public Button Western;
    public Button Greece;
    public Button Zodiac;
    public Button Fruit;

    /// <summary>
    /// Runs on every enable, so the lock states are read again each time the panel is shown.
    /// </summary>
    void OnEnable () {
        SetupButtons();
    }
	
    /// <summary>
    /// OnEnable calls this repeatedly, so the listeners must be removed before new ones are added.
    /// Without that, each enable would stack another handler, and one click would run several of
    /// them.
    /// </summary>
    public void SetupButtons()
    {
        Classic.onClick.RemoveAllListeners();
        Egypt.onClick.RemoveAllListeners();
        Western.onClick.RemoveAllListeners();
        Greece.onClick.RemoveAllListeners();
        Zodiac.onClick.RemoveAllListeners();
        Fruit.onClick.RemoveAllListeners();        
        SetupClassic();
        SetupEgypt();
        SetupWestern();
        SetupGreece();
        SetupZodiac();
        SetupFruit();
    }

    private void SetupClassic()
    {
        Classic.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_CLASSIC_SLOTS); });
    }

    private void SetupEgypt()
    {
        // The required level is fetched in both branches, but it only appears on the lock text.
        int level = Settings.GetSlotsRequierdLevel(Settings.SCENE_EGIPT_SLOTS);
        if (Gracz.Instance.checkSlotsUnlocked(Settings.SCENE_EGIPT_SLOTS))
        {      
            SetLockImage(Egypt, false, level);
            Egypt.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_EGIPT_SLOTS); });
        }
        else
        {
            SetLockImage(Egypt, true, level);
            Egypt.onClick.AddListener(() => { OnClickIfNotAvailable(Settings.SCENE_EGIPT_SLOTS); });
        }
    }

    private void SetupWestern()
    {
        int level = Settings.GetSlotsRequierdLevel(Settings.SCENE_WESTERN_SLOTS);
        if (Gracz.Instance.checkSlotsUnlocked(Settings.SCENE_WESTERN_SLOTS))
        {
            SetLockImage(Western, false, level);
            Western.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_WESTERN_SLOTS); });
        }
        else
        {
            SetLockImage(Western, true, level);
            Western.onClick.AddListener(() => { OnClickIfNotAvailable(Settings.SCENE_WESTERN_SLOTS); });
        }
    }

    private void SetupGreece()
    {
        int level = Settings.GetSlotsRequierdLevel(Settings.SCENE_GREECE_SLOTS);
        if (Gracz.Instance.checkSlotsUnlocked(Settings.SCENE_GREECE_SLOTS))
        {        
            SetLockImage(Greece, false, level);
            Greece.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_GREECE_SLOTS); });
        }
        else
        {
            SetLockImage(Greece, true, level);
            Greece.onClick.AddListener(() => { OnClickIfNotAvailable(Settings.SCENE_GREECE_SLOTS); });
        }
    }

    private void SetupZodiac()
    {
        int level = Settings.GetSlotsRequierdLevel(Settings.SCENE_ZODIAC_SLOTS);
        if (Gracz.Instance.checkSlotsUnlocked(Settings.SCENE_ZODIAC_SLOTS))
        {            
            SetLockImage(Zodiac, false, level);
            Zodiac.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_ZODIAC_SLOTS); });
        }
        else
        {
            SetLockImage(Zodiac, true, level);
            Zodiac.onClick.AddListener(() => { OnClickIfNotAvailable(Settings.SCENE_ZODIAC_SLOTS); });
        }
    }

    private void SetupFruit()
    {
        int level = Settings.GetSlotsRequierdLevel(Settings.SCENE_FRUIT_SLOTS);
        if (Gracz.Instance.checkSlotsUnlocked(Settings.SCENE_FRUIT_SLOTS))
        {            
            SetLockImage(Fruit, false, level);
            Fruit.onClick.AddListener(() => { OnClickIfAvailable(Settings.SCENE_FRUIT_SLOTS); });
        }
        else
        {
            SetLockImage(Fruit, true, level);
            Fruit.onClick.AddListener(() => { OnClickIfNotAvailable(Settings.SCENE_FRUIT_SLOTS); });
        }
    }

    private void OnClickIfAvailable(string scene)
    {
        // Every machine goes through a two-step handoff. The loader scene is opened, while
        // Gracz.Instance.SceneToLoad names the shared slots scene and Settings.CurrentSlotsToLoad
        // names the chosen machine. These values are set before LoadScene is called.
        GameAnalitics.CurrentMode = GameAnalitics.GameMode.Mode2D;
        Settings.CurrentSlotsToLoad = scene;
        Gracz.Instance.SceneToLoad = Settings.SCENE_SLOTS;
        SceneManager.LoadScene(Settings.SCENE_LOADER);      
    }

    private void OnClickIfNotAvailable(string name)
    {
        // The scene name goes to the locked-slot dialog before the menu switches its main panel.
        DialogWindowManager.Instance.SlotsNotAvailable(name);
        Menu2dController.SwitchMainPanel();
    }

    /// <summary>
    /// Children are found by the paths "LockImage" and "LockImage/LockText", so a button without
    /// them throws here. The text is only written while the button is locked. For example, level 5
    /// gives "Unlock at 5 level".
    /// </summary>
    private void SetLockImage(Button btn, bool isActive, int level)
    {
        btn.transform.Find("LockImage").gameObject.SetActive(isActive);
        if (isActive)
        {
            btn.transform.Find("LockImage/LockText").gameObject.GetComponent<Text>().text = string.Format("Unlock at {0} level", level);
        }       
    }   
}
