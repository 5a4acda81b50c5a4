/*
 * Runs a double-up gamble on a random suit. AddCallback stores the bet and callback and arms the
 * round. OnEnable derives the ×2 and ×4 stakes from whatever bet is stored at that moment and
 * hides the win display. Each pick button starts checkWin with its stake and the suit codes that
 * pay: a hit raises bet to the stake, while a miss zeroes everything, disarms the round and later
 * calls Back. Back hides the object and hands the current bet to the callback. Suit codes are 0
 * trefl, 1 serce, 2 pik and 3 szalek, both in setSprite and in addCard.
 */
using UnityEngine;
using System.Collections;
using System;

public class DoubleUpGameController : MonoBehaviour {
    Action<int> callback;
    int bet;
    int win2, win4;

    public GameObject winContainer;
    public UISprite winSprite;

    /// <summary>
    /// This gates checkWin. It is set by AddCallback and cleared on a miss, so picks after a loss
    /// do nothing.
    /// </summary>
    private bool isActive;

    public string Win2Text {
        get {
            return win2.KiloFormat();
        }
    }
    public string Win4Text {
        get {
            return win4.KiloFormat();
        }
    }
    public string BetText {
        get {
            return bet.KiloFormat();
        }
    }

    #region Unity funcitons
    void Start() {
    }

    void OnEnable() {
        // Example: a bet of 100 gives 200 and 400.
        win2 = bet * 2;
        win4 = bet * 4;
        winSprite.gameObject.SetActive(false);
        winContainer.SetActive(false);
    }
    #endregion

    public void AddCallback(int bet, Action<int> callback) {
        isActive = true;
        this.callback = callback;
        this.bet = bet;
    }

    public void Back() {
        if(SoundManager.Instance != null) {
            SoundManager.Instance.PlayClickSound();
        }
        gameObject.SetActive(false);
        // Back is also the collect path. After wins it passes the last stake won, and after a loss
        // it passes 0.
        callback(bet);
    }

    void setSprite(int card) {
        switch(card) {
            // Because default shares case 0, any code outside 0–3 shows trefl.
            default:
            case 0:
                winSprite.spriteName = "trefl";
                break;
            case 1:
                winSprite.spriteName = "serce";
                break;
            case 2:
                winSprite.spriteName = "pik";
                break;
            case 3:
                winSprite.spriteName = "szalek";
                break;
        }
    }

    void addCard(int card) {
        switch(card) {
            default:
            case 0:
                // trefl
                DoubleUpGameCards.instance.addCardToStack("trefl");
                break;
            case 1:
                // heart
                DoubleUpGameCards.instance.addCardToStack("serce");
                break;
            case 2:
                // spade
                DoubleUpGameCards.instance.addCardToStack("pik");
                break;
            case 3:
                // diamond
                DoubleUpGameCards.instance.addCardToStack("szalek");
                break;
        }
    }

    public IEnumerator checkWin(int win, params int[] matches) {
        if(!isActive) yield break;
        if(SoundManager.Instance != null) {
            SoundManager.Instance.PlayDealCard();
        }

        int card = randomizeSuit();
        int found = 0;
        // A single match is enough to win, since only found > 0 is tested.
        foreach(var item in matches) {
            if(item == card) {
                found++;
            }
        }
        setSprite(card);
        if(found > 0) {
            // Example: with a bet of 100, Win2Red drawing code 3 sets bet to 200, win2 to 400 and
            // win4 to 800.
            bet = win;
            win2 = bet * 2;
            win4 = bet * 4;
            // The drawn suit stays visible for 3 s and is then pushed onto the card history.
            winContainer.SetActive(true);
            winSprite.gameObject.SetActive(true);
            yield return new WaitForSeconds(3f);
            winSprite.gameObject.SetActive(false);
            winContainer.SetActive(false);
            addCard(card);
        } else {
            isActive = false;
            win2 = 0;
            win4 = 0;
            bet = 0;
            winContainer.SetActive(true);
            winSprite.gameObject.SetActive(true);
            yield return new WaitForSeconds(3f);
            winSprite.gameObject.SetActive(false);
            winContainer.SetActive(false);
            addCard(card);
            yield return new WaitForSeconds(2f);
            Back();
        }
    }

    public void Win2Red() {
        // Red pays on codes 1 and 3 (heart and diamond), and black pays on 0 and 2 (club and
        // spade).
        StartCoroutine(checkWin(win2, 1, 3));
    }
    public void Win2Black() {
        StartCoroutine(checkWin(win2, 0, 2));
    }
    public void Win4Club() {
        StartCoroutine(checkWin(win4, 0));
    }
    public void Win4Heart() {
        StartCoroutine(checkWin(win4, 1));
    }
    public void Win4Spade() {
        StartCoroutine(checkWin(win4, 2));
    }
    public void Win4Diamond() {
        StartCoroutine(checkWin(win4, 3));
    }

    int randomizeSuit() {
        return new RandomGenerator().GetInt(0, 3);
    }
}
