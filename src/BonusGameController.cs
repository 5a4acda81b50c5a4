/*
 * Runs a pick-a-chest bonus round. On enable it rolls eight floored rewards scaled by the player's
 * level, spawns one chest per reward under a grid, and wires each chest's click to spend one move
 * and reveal that reward after a short animation. The MovesLeft setter ends the round: reaching
 * zero disables and greys every chest, then after a pause Back passes the accumulated Win to the
 * callback stored by AddCallback and destroys the object. Instance is found lazily by object name,
 * but OnEnable overwrites it with this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BonusGameController : MonoBehaviour {
    public UIGrid ChestsGrid;
    public GameObject ChestPrefab;
    public int MovesLeft {
        get {
            return _movesLeft;
        }
        set {
            _movesLeft = value;
            // Only an exact zero ends the round, so AddCallback(0, ...) finishes it straight away.
            if(_movesLeft == 0) {
                StartCoroutine( finishBonus() );
            }
        }
    }

    int _movesLeft= 3;

    /// <summary>
    /// The 2.2 s total delay outlasts the 0.2 s reveal in animateButton, so the last opened chest's
    /// reward is already in Win when Back reports it.
    /// </summary>
    IEnumerator finishBonus() {
        yield return new WaitForSeconds(0.2f);
        foreach( var chest in chests) {
            var button = chest.GetComponent<UIButton>();
            button.enabled = false;
            button.gameObject.GetComponent<BoxCollider>().enabled = false;
            button.gameObject.GetComponent<UISprite>().color = Color.gray;
        }


        yield return new WaitForSeconds(2f);
        Back();
    }

    public string WinText {
        get {
         return Win.KiloFormat();
        }
    }

    public string MovesText {
        get {
            return "Moves left: " + MovesLeft;
        }
    }


    private static BonusGameController instance;
    public static BonusGameController Instance {
        get {
            if(instance == null) {
                // If no scene object has this exact name, GetComponent is called on null and
                // throws.
                instance = GameObject.Find("BonusGameController").GetComponent<BonusGameController>();
            }
            return instance;
        }
    }

    GameObject[] chests;
    Action<float> callback;

    int maxChests = 8;
    float[] rewards;
    public float Win;
    void OnEnable() {

        instance = this;
        chests= new GameObject[maxChests];
        // Create the rewards
        rewards = new float[maxChests];
        // Example: level 3 gives 50–100 × 3, floored to 150–300, while level 21 gives 100–200 ×
        // 21, that is 2100–4200. The 50 minimum only applies when level is below 1.
        for(int i = 0; i < maxChests; i++) {
            int level = 1;
            if(Singleton<Gracz>.Instance != null) {
                level = Singleton<Gracz>.Instance.Level;
            }
            float reward = UnityEngine.Random.Range(50.0f, 100.0f);
            if(level > 20) {
                reward = UnityEngine.Random.Range(100.0f, 200.0f);
            }
            float chestWin = reward * level;
            if(chestWin < 50f) {
                chestWin = 50f;
            }
            chestWin = Mathf.Floor(chestWin);
            rewards[i] = chestWin;
        }

        for(int i = 0; i < maxChests; i++) {
            chests[i] = GameObject.Instantiate(ChestPrefab);
            chests[i].transform.parent = ChestsGrid.transform;
            chests[i].transform.localScale = new Vector3(1, 1, 1);
            chests[i].transform.localPosition = new Vector3(0, 0, 0);

            var chestLabel = chests[i].transform.FindChild("ChestLabel").GetComponent<UILabel>();
            chestLabel.enabled = false;

            // These per-iteration locals are what each click lambda captures, so every chest keeps
            // its own reward, label and button instead of sharing the loop variable.
            float chestReward = rewards[i];
            var button= chests[i].GetComponent<UIButton>();
            button.onClick.Add(new EventDelegate(() => {

                // Clicks after the last move do nothing. Disabling the button and collider stops a
                // second click on the same chest.
                if(Instance.MovesLeft > 0) {
                    if(SoundManager.Instance != null) {
                        SoundManager.Instance.PlayOpenBonusChest();    
                    }
                    // The decrement goes through the setter, so the move that reaches zero starts
                    // finishBonus.
                    Instance.MovesLeft = Instance.MovesLeft - 1;
                    button.enabled = false;
                    button.gameObject.GetComponent<BoxCollider>().enabled = false;

                    StartCoroutine(animateButton(chestLabel, button, chestReward));
                }

            }));
        }

        ChestsGrid.Reposition();
    }

    IEnumerator animateButton(UILabel chestLabel, UIButton button, float chestReward) {
        button.normalSprite = "chestHalfOpen";

        yield return new WaitForSeconds(0.2f);
        button.normalSprite = "chestOpened";
        // Rewards add up across all opened chests and are reported once by Back.
        Instance.Win += chestReward;
        chestLabel.enabled = true;
        chestLabel.text = "" + chestReward;
        button.gameObject.GetComponent<UISprite>().color = Color.gray;

    }

    /// <summary>
    /// This replaces the default of three moves. Since it goes through the setter, a count of zero
    /// ends the round at once.
    /// </summary>
    public void AddCallback(int bonusCount, Action<float> callback) {
        MovesLeft = bonusCount;
        this.callback = callback;
    }

    public void Back() {
        // With no callback registered, the win is dropped and the object is still destroyed.
        if(callback != null) {
            callback(Win);
        }

        Destroy(gameObject);
    }
}
