/*
 * Runs a step-by-step tutorial overlay for the 3D scene and keeps track of which parts the player
 * has finished. Completion state lives in the list Gracz.Instance._PoradnikData. Awake creates
 * that list when it is null; otherwise it removes the objects of finished tutorials through
 * Wyjebywanie. Each public Start...Tutorial method launches a coroutine that opens the tutorial
 * window, disables the top panel buttons and hides the joysticks. It then walks through messages
 * that each end in WaitForOKButton, while helper components switch a tutorial camera on or off or
 * blink highlights. Each run ends with CompleteTutorial, which marks the entry done and destroys
 * the matching scene objects, and then the controls are restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Poradnik : MonoBehaviour {

    public Menu2D Menu2dController;
    /// <summary>
    /// Scene objects that Wyjebywanie destroys once the matching tutorial is complete. Both
    /// slots-room objects go together because the two slots rooms share the single RoomSlots entry.
    /// </summary>
    public GameObject _SlotsRoom1;
    public GameObject _SlotsRoom2;
    public GameObject _BJRoom;
    public GameObject _PokerRoom;
    public GameObject _BingoRoom;
    public GameObject _ChestBonus;
    public GameObject _SafeBonus;
    public GameObject _WheelBonus;
    public GameObject _Bar;

    [Header("Main Control")]
    public UIButton[] UiButtons;
    public GameObject MainTutorial;
    public UILabel Message;
    public UIButton ButtonOK;
    public UIButton ButtonCancel;
    /// <summary>
    /// Helper components the tutorial coroutines yield on. PoradnikBJRoom serves the Black Jack,
    /// Poker and Bingo rooms, and PoradnikBonus serves the three bonuses.
    /// </summary>
    public PoradnikSlotsRoom SlotsRoom1;
    public PoradnikSlotsRoom SlotsRoom2;
    public PoradnikBJRoom BlackJackRoom;
    public PoradnikBJRoom PokerRoom;
    public PoradnikBJRoom BingoRoom;
    public PoradnikBonus ChestBonus;
    public PoradnikBonus SafeBonus;
    public PoradnikBonus WheelBonus;
    public PoradnikBar Bar;
    /// <summary>
    /// Shown only by the blink steps. Hidden in Awake and again when each tutorial that used them
    /// ends.
    /// </summary>
    public GameObject LoadingBarTut;
    public GameObject LuckyIconTut;
    /// <summary>
    /// Half-period of every blink here, and the interval passed to the helpers' blink coroutines.
    /// With 0.5, the five toggles in BlinkGameObject take 2.5 seconds.
    /// </summary>
    public float blinkTime = 0.5f;
    /// <summary>
    /// Pause between hiding the OK button and showing it again for the next message.
    /// </summary>
    public float ButtonShowDelay = 0.1f;
    /// <summary>
    /// Mobile joystick images, found by name in Awake and hidden while a tutorial runs.
    /// </summary>
    Image joyLeft;
    Image joyLeftBack;
    Image joyRight;


    void Awake() {
        // Outside 3D mode the tutorial window is hidden and this object destroyed. Destroy only
        // takes effect at the end of the frame, so the return is what stops the rest of Awake from
        // running.
        if (!Gracz.Instance.Is3Dmode) {
            MainTutorial.SetActive(false);
            Destroy(gameObject);
            return;
        }
        MainTutorial.SetActive(false);
        LoadingBarTut.SetActive(false);
        LuckyIconTut.SetActive(false);

        // GameObject.Find returns only active objects, so these three joystick objects must exist
        // and be active when Awake runs, or GetComponent is called on null.
        joyLeft = GameObject.Find("MobileJoystickLeft").GetComponent<Image>();
        joyLeftBack = GameObject.Find("MobileJoystickLeftBackground").GetComponent<Image>();
        joyRight = GameObject.Find("MobileJoystickRight").GetComponent<Image>();

        // A null list means no saved progress, and a fresh list has nothing completed, so there is
        // nothing to remove. Otherwise the objects of tutorials already finished are destroyed.
        if (Gracz.Instance._PoradnikData == null) {
            CreateListOfPoradnik();
        }
        else {
            StartCoroutine(Wyjebywanie());
        }

    }

    /// <summary>
    /// Builds one entry per PoradnikType member, nine in all, each with isCompleted false by
    /// default. The order differs from the enum, which does no harm because every lookup matches on
    /// mType.
    /// </summary>
    public void CreateListOfPoradnik() {
        Gracz.Instance._PoradnikData = new List<PoradnikData>();

        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.LookAndMove));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.RoomSlots));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.RoomBJ));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.RoomPoker));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.RoomBingo));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.Chest));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.Safe));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.Wheel));
        Gracz.Instance._PoradnikData.Add(new PoradnikData(PoradnikData.PoradnikType.Bar));
    }

    /// <summary>
    /// Checks the tutorial types one by one and destroys the scene object of each finished one,
    /// waiting about one frame after each destroy. LookAndMove has no object here. CompleteTutorial
    /// restarts this coroutine each time it is called, so every type is checked again.
    /// </summary>
    public IEnumerator Wyjebywanie() {
        //SLOTS ROOM TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomSlots)) {
            Destroy(_SlotsRoom1);
            Destroy(_SlotsRoom2);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //BJ TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomBJ)) {
            Destroy(_BJRoom);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //POKER TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomPoker)) {
            Destroy(_PokerRoom);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //BINGO TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomBingo)) {
            Destroy(_BingoRoom);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //CHEST TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.Chest)) {
            Destroy(_ChestBonus);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //SAFE TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.Safe)) {
            Destroy(_SafeBonus);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //WHEEL TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.Wheel)) {
            Destroy(_WheelBonus);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        //BAR TUT
        if (isTutorialComplete(PoradnikData.PoradnikType.Bar)) {
            Destroy(_Bar);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return null;
    }

    /// <summary>
    /// Returns the isCompleted flag of the first entry whose mType matches, and false when no entry
    /// has that type. The list must already exist, because foreach over a null list throws; Awake
    /// creates it when it is null.
    /// </summary>
    public bool isTutorialComplete(PoradnikData.PoradnikType typToCheck) {
        foreach (PoradnikData entry in Gracz.Instance._PoradnikData) {
            if (entry.mType == typToCheck) {
                if (entry.isCompleted) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Marks every entry of that type as done, duplicates included, then starts Wyjebywanie so the
    /// scene objects of all completed tutorials are destroyed. An unknown type changes nothing but
    /// still starts that cleanup.
    /// </summary>
    public void CompleteTutorial(PoradnikData.PoradnikType typToCheck) {
        foreach (PoradnikData entry in Gracz.Instance._PoradnikData) {
            if (entry.mType == typToCheck) {
                entry.isCompleted = true;
            }
        }
        StartCoroutine(Wyjebywanie());
    }

    /// <summary>
    /// The coroutine runs on this component, so destroying or disabling it stops the tutorial at
    /// whatever step it has reached.
    /// </summary>
    public void StartBarTutorial() {
        StartCoroutine(ExecuteBarTutorial());
    }
    /// <summary>
    /// Every tutorial follows this pattern. It opens the window, disables the top panel buttons and
    /// joysticks, and shows messages that each end with WaitForOKButton. It then marks the tutorial
    /// complete and brings the controls back.
    /// </summary>
    IEnumerator ExecuteBarTutorial() {
        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        SetJoysticks(false);
        LuckyIconTut.SetActive(true);

        // DisableButtons before a message hides the OK button, so the next WaitForOKButton shows
        // it again only after any delay or yielded blink has run.
        DisableButtons();
        Message.text = "Drink bar is open!";
        yield return StartCoroutine(WaitForOKButton());
        // Switches to the bar's tutorial camera; yielding makes the next message wait until that
        // switch has run.
        yield return StartCoroutine(Bar.EnableCam());

        DisableButtons();
        Message.text = "Here you can buy lucky drinks";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        DisableButtons();
        Message.text = "The level of lucky affects your winnings";
        // Not yielded, so the lucky icon keeps blinking while the OK button appears after
        // ButtonShowDelay.
        StartCoroutine(BlinkGameObject(LuckyIconTut)); 
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        DisableButtons();
        Message.text = "On the left side you can find price list";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        DisableButtons();
        Message.text = "And these are lucky drinks";
        // Yielded, so the OK button appears only after all ten toggles of the drinks, five seconds
        // at the default blinkTime.
        yield return StartCoroutine(Bar.BlinkDrinki(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on a drink to buy it";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        // Yielded. The loading bar blinks for five toggles before OK shows, ends active, and stays
        // visible until the tutorial hides it.
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold drink to buy it";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(Bar.DisableCam());
        LoadingBarTut.SetActive(false);
        LuckyIconTut.SetActive(false);
        // Marks the bar done and destroys _Bar. The one-frame wait that follows runs before the
        // joysticks and top panel come back.
        CompleteTutorial(PoradnikData.PoradnikType.Bar);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    public void StartWheelBonusTutorial() {
        StartCoroutine(ExecuteWheelBonus());
    }
    IEnumerator ExecuteWheelBonus() {
        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);

        Message.text = "Wheel Of Fortune bonus";
        yield return StartCoroutine(WaitForOKButton());
        // Step1 switches the wheel's tutorial camera on, and Step2 further down switches it off
        // again.
        yield return StartCoroutine(WheelBonus.Step1());

        // The interval text comes from Settings and is inserted at {0} by string.Format.
        Message.text = string.Format("Spin to get random reward every {0}",Settings.BONUS1_DELAY_STRING);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on a wheel to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold wheel to load";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(WheelBonus.Step2());

        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.Wheel);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    public void StartSafeBonusTutorial() {
        StartCoroutine(ExecuteSafeBonus());
    }
    /// <summary>
    /// Same sequence as the wheel tutorial, using the safe's camera, its own delay text and the
    /// Safe entry.
    /// </summary>
    IEnumerator ExecuteSafeBonus() {
        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);

        Message.text = "Safe bonus";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(SafeBonus.Step1());

        Message.text = string.Format("Open it to get random reward every {0}",Settings.BONUS2_DELAY_STRING);
        yield return StartCoroutine(WaitForOKButton());

        DisableButtons();
        Message.text = "In 3D put and hold your finger on a safe to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold safe to load";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(SafeBonus.Step2());


        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.Safe);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);


    }

    public void StartChestBonusTutorial() {
        StartCoroutine(ExecuteChestBonus());
    }

    /// <summary>
    /// Same sequence as the other bonuses, except that the chest's green outline blinks during the
    /// reward message.
    /// </summary>
    IEnumerator ExecuteChestBonus() {
        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);

        Message.text = "Treasure Chest bonus";
        yield return StartCoroutine(WaitForOKButton());

        yield return StartCoroutine(ChestBonus.Step1());

        Message.text = string.Format("Open it to get random reward every {0}",Settings.BONUS3_DELAY_STRING);

        DisableButtons();
        // Started without waiting, so the OK button shows at once while the chest outline keeps
        // blinking for ten toggles.
        StartCoroutine(ChestBonus.BlinkGreen(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on a chest to load";
        DisableButtons();
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold chest to load";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(ChestBonus.Step2());

        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.Chest);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    public void StartBingoRoomTutorial() {
        StartCoroutine(ExecuteBingoRoom());
    }
    IEnumerator ExecuteBingoRoom() {
        // Unlike the bar and bonus tutorials, the room tutorials check completion first. When the
        // tutorial is already done they end without touching the UI.
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomBingo)) {
            yield break;
        }

        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);
        Message.text = "Welcome in the Bingo room";
        yield return StartCoroutine(WaitForOKButton());
        DisableButtons();
        Message.text = "Active Bingo games are marked with green outline";
        // Step1 turns on the room's tutorial camera. BlinkGreen is yielded, so the OK button waits
        // for all ten outline toggles.
        yield return StartCoroutine(BingoRoom.Step1());
        yield return StartCoroutine(BingoRoom.BlinkGreen(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on table to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold table to load";
        yield return StartCoroutine(WaitForOKButton());
        // Step2 turns the room camera off before the tutorial is marked done and _BingoRoom is
        // destroyed.
        yield return StartCoroutine(BingoRoom.Step2());
        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.RoomBingo);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    public void StartPokerRoomTutorial() {
        StartCoroutine(ExecutePokerRoom());
    }
    /// <summary>
    /// Same flow as the Bingo room, using the PokerRoom helper, the RoomPoker entry and _PokerRoom.
    /// </summary>
    IEnumerator ExecutePokerRoom() {
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomPoker)) {
            yield break;
        }

        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);
        Message.text = "Welcome in the Poker room";
        yield return StartCoroutine(WaitForOKButton());
        DisableButtons();
        Message.text = "Active Poker tables are marked with green outline";
        yield return StartCoroutine(PokerRoom.Step1());
        yield return StartCoroutine(PokerRoom.BlinkGreen(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on table to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold table to load";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(PokerRoom.Step2());
        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.RoomPoker);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    public void StartBlackJackRoomTutorial() {
        StartCoroutine(ExecuteBJRoom());
    }
    /// <summary>
    /// Same flow again for the Black Jack room, with the BlackJackRoom helper, the RoomBJ entry and
    /// _BJRoom.
    /// </summary>
    IEnumerator ExecuteBJRoom() {
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomBJ)) {
            yield break;
        }

        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);
        Message.text = "Welcome in the Black Jack room";
        yield return StartCoroutine(WaitForOKButton());
        DisableButtons();
        Message.text = "Active Black Jack tables are marked with green outline";
        yield return StartCoroutine(BlackJackRoom.Step1());
        yield return StartCoroutine(BlackJackRoom.BlinkGreen(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In 3D put and hold your finger on table to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        yield return StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold table to load";
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(BlackJackRoom.Step2());
        LoadingBarTut.SetActive(false);
        CompleteTutorial(PoradnikData.PoradnikType.RoomBJ);
        yield return null;
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    /// <summary>
    /// Both slots rooms run the same coroutine with their own helper. Both count against the one
    /// RoomSlots entry, so finishing either one makes the other end at once.
    /// </summary>
    public void StartSlotsRoom1Tutorial() {
        StartCoroutine(ExecuteSlotsRoom(SlotsRoom1));
    }

    public void StartSlotsRoom2Tutorial() {
        StartCoroutine(ExecuteSlotsRoom(SlotsRoom2));
    }

    IEnumerator ExecuteSlotsRoom(PoradnikSlotsRoom SlotsRoom) {
        if (isTutorialComplete(PoradnikData.PoradnikType.RoomSlots)) {
            yield break;
        }

        SwitchTutorialWindow(true);
        switchTopPanelButtons(false);
        DisableButtons();
        SetJoysticks(false);
        Message.text = "Welcome in the slots room";
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "You can play slots with green outline";
        DisableButtons();
        // The green and red blinks are each yielded in full before the OK button returns. Step2
        // runs before the red blink and Step3 after it.
        yield return StartCoroutine(SlotsRoom.Step1());
        yield return StartCoroutine(SlotsRoom.BlinkGreen(blinkTime));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Slots with red outline needs to be unlocked";
        DisableButtons();
        yield return StartCoroutine(SlotsRoom.Step2());
        yield return StartCoroutine(SlotsRoom.BlinkRed(blinkTime));
        yield return StartCoroutine(WaitForOKButton());
        yield return StartCoroutine(SlotsRoom.Step3());

        Message.text = "In 3D put and hold your finger on slots to load";
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "Hold your finger until bar is full";
        DisableButtons();
        // Not yielded here, so the OK button appears while the loading bar is still blinking.
        StartCoroutine(BlinkGameObject(LoadingBarTut));
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "In VR mode aim and hold slots to load";
        yield return StartCoroutine(WaitForOKButton());

        LoadingBarTut.SetActive(false);
        // Unlike the other tutorials, the controls come back in the same frame as
        // CompleteTutorial, with no wait in between.
        CompleteTutorial(PoradnikData.PoradnikType.RoomSlots);
        SetJoysticks(true);
        SwitchTutorialWindow(false);
        switchTopPanelButtons(true);
    }

    /// <summary>
    /// Shows only the OK button and suspends the caller until it is clicked. Clearing onClick
    /// leaves a single listener whose captured flag belongs to this wait alone. A click between two
    /// waits only sets the flag of the wait that has already ended. The button stays active after
    /// the click until something hides it.
    /// </summary>
    IEnumerator WaitForOKButton() {
        bool waitForOk = true;
        EnableButtonOk();
        ButtonOK.onClick.Clear();
        ButtonOK.onClick.Add(new EventDelegate(() => {
            waitForOk = false;
            // The click sound is skipped when no SoundManager instance exists.
            if (SoundManager.Instance != null) {
                SoundManager.Instance.PlayClickSound();
            }
        }));
        while (waitForOk) {
            // Polls about once a frame until the listener clears the flag.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    /// <summary>
    /// Teaches looking and moving; either axis of a stick above 0.3 continues, so a purely
    /// horizontal or vertical push passes.
    /// </summary>
    IEnumerator ExecuteLookAndMove() {
        switchTopPanelButtons(false);
        SwitchTutorialWindow(true);
        SetJoysticks(false);
        Menu2dController.SwitchPanelButton.enabled = false;
        DisableButtons();
        Message.text = "Welcome in Casino VR";
        yield return StartCoroutine(WaitForOKButton());

        Message.text = "I will show you how to play";
        yield return StartCoroutine(WaitForOKButton());
        DisableButtons();

        Message.text = "Use Joystick at the right to look around";
        yield return new WaitForSeconds(0.1f);
        yield return StartCoroutine(BlinkObject(joyRight));
        while (Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse X")) < 0.3f && Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Mouse Y")) < 0.3f) {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());
        DisableButtons();

        Message.text = "Use Joystick at the left to move";
        SwitchImageActive(joyRight);
        StartCoroutine(BlinkObject(joyLeftBack));
        yield return StartCoroutine(BlinkObject(joyLeft));
        while (Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal")) < 0.3f && Mathf.Abs(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical")) < 0.3f) {
            yield return new WaitForSeconds(Time.deltaTime);
        }
        yield return new WaitForSeconds(ButtonShowDelay);
        yield return StartCoroutine(WaitForOKButton());
        SetJoysticks(false);

        Message.text = "Now try to explore each room in casino";
        yield return StartCoroutine(WaitForOKButton());

        CompleteTutorial(PoradnikData.PoradnikType.LookAndMove);
        SetJoysticks(true);
        yield return null;
        Menu2dController.SwitchPanelButton.enabled = true;
        DisableButtons();
        switchTopPanelButtons(true);
        SwitchTutorialWindow(false);
    }

    IEnumerator BlinkMenu2Dbutton() {
        Image img = Menu2dController.SwitchPanelButton.gameObject.GetComponent<Image>();
        bool isEnabled = false;
        for (int i = 0; i < 5; ++i) {
            img.enabled = isEnabled;
            isEnabled = !isEnabled;
            yield return new WaitForSeconds(0.75f);
        }
        img.enabled = true;
    }

    IEnumerator BlinkObject(Image toBlink) {
        for (int i = 0; i < 3; ++i) {
            SwitchImageActive(toBlink);
            yield return new WaitForSeconds(blinkTime);
        }
        toBlink.enabled = true;
    }

    /// <summary>
    /// Sets enabled on each UIButton component only; the button GameObjects themselves stay active.
    /// </summary>
    void switchTopPanelButtons(bool isActive) {
        for (int i = 0; i < UiButtons.Length; ++i) {
            if (UiButtons[i] != null) {
                UiButtons[i].enabled = isActive;
            }
        }
    }

    void SwitchImageActive(Image img) {
        img.enabled = !img.isActiveAndEnabled;
    }

    /// <summary>
    /// Hides both buttons first, so OK is the only one showing.
    /// </summary>
    void EnableButtonOk() {
        DisableButtons();
        ButtonOK.gameObject.SetActive(true);
    }

    void EnableButtonCancel() {
        DisableButtons();
        ButtonCancel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Deactivates both button objects; WaitForOKButton is what brings OK back.
    /// </summary>
    void DisableButtons() {
        ButtonOK.gameObject.SetActive(false);
        ButtonCancel.gameObject.SetActive(false);
    }

    void EnableButtons() {
        ButtonOK.gameObject.SetActive(true);
        ButtonCancel.gameObject.SetActive(true);
    }

    void SwitchTutorialWindow(bool isActive) {
        MainTutorial.SetActive(isActive);
    }

    /// <summary>
    /// Changes only the three Image components; the joystick GameObjects stay active.
    /// </summary>
    void SetJoysticks(bool val) {
        joyRight.enabled = val;
        joyLeft.enabled = val;
        joyLeftBack.enabled = val;
    }

    /// <summary>
    /// Flips go five times, blinkTime apart, then forces it active, so it ends visible whatever its
    /// starting state. With the default 0.5 the whole blink takes 2.5 seconds.
    /// </summary>
    IEnumerator BlinkGameObject(GameObject go) {
        for(int i=0; i<5;++i) {
            go.SetActive(!go.activeSelf);
            yield return new WaitForSeconds(blinkTime);
        }
        go.SetActive(true);
    }

}
