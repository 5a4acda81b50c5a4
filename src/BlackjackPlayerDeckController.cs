/*
 * Controls one player spot: its stake, picked with the increase and decrease buttons from
 * Settings.GAME_BETS, its insurance prompt, its split into a second slot, and its settled win.
 * Stake changes are reported through OnBetChange with the spot's DeckIndex, and insurance answers
 * through OnInsuranceChange. inPlay marks a spot still waiting for a result; it is true whenever
 * the stake is nonzero after a bet change or Reset, and SetWin clears it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TorledorLib;
using UnityEngine;
using Extensions = TorledorLib.Extensions;

public class BlackjackPlayerDeckController : BlackjackDeckController
{
    public delegate void OnBetChangeDelegate(int bet, int index);
    public event OnBetChangeDelegate OnBetChange;
    public delegate void OnInsuranceChangeDelegate(float insurance, int index);
    public event OnInsuranceChangeDelegate OnInsuranceChange;

    /// <summary>
    /// Shared by every spot. Setup hands out its current value as DeckIndex and increments it;
    /// CleanUp and Split decrement it.
    /// </summary>
    public static int decksCount = 0;
    /// <summary>
    /// True on a hand created by a split; CanSplit refuses such a hand.
    /// </summary>
    private bool splitted=false;
    private bool inPlay = false;
    private List<GameBets> bets = Settings.GAME_BETS;

    public int betIndex=0;

    private bool insuranceOpen = false;
    /// <summary>
    /// Set by HideInsuranceWindow to end the AskForInsurance wait without raising
    /// OnInsuranceChange.
    /// </summary>
    private bool closeInsurance = false;

    private float _insurance;

    public float Insurance
    {
        get { return _insurance; }
        private set 
        { 
            _insurance = value;
            insuranceLabel.text = _insurance.KiloFormat();
        }
    }

    /// <summary>
    /// The stake last picked with the buttons. Reset copies it back into Bet, so a doubled stake
    /// returns to the chosen one for the next round.
    /// </summary>
    private int orgBet;
    private int bet;

    public int Bet
    {
        get { return bet; }
        private set
        {
            bet = value;
            betLabel.text = bet.KiloFormat();
        }
    }

    public bool Insured { get; private set; }

    public int DeckIndex { get; private set; }

    public UILabel insuranceLabel;
    public UILabel betLabel;
    public UILabel winLabel;
    public UIButton increaseButton;
    public UIButton decreaseButton;
    public UIButton insuranceYes;
    public UIButton insuranceNo;
    public UISprite activeIndicator;
    public GameObject insuranceContainer;
    public BlackJackSprite blackJackSprite;

    public float deckWin;

    public override void Setup()
    {
        base.Setup();

        Bet = 0;
        betIndex=0;
        DeckIndex = decksCount++;

            increaseButton.onClick.Add(new EventDelegate(() => {
            if (SoundManager.Instance != null){
                SoundManager.Instance.PlayClickSound();
            }
            // Steps up the table and wraps to 0 after the last entry (with four entries, (3 + 1) %
            // 4 = 0). A step onto an entry whose ReqLevel is above the player's level also jumps
            // back to 0.
            betIndex = (betIndex + 1) % bets.Count;
                
            if (bets[betIndex].ReqLevel>Singleton<Gracz>.Instance.Level)
            {
                betIndex = 0;
            }
                
            Bet = bets[betIndex].Bet;
            orgBet = Bet;
            if (OnBetChange != null){
                OnBetChange(Bet, DeckIndex);
            }

            inPlay = bet > 0 ? true : false;
        }));

            decreaseButton.onClick.Add(new EventDelegate(() =>
            {
                if (SoundManager.Instance != null){
                    SoundManager.Instance.PlayClickSound();
                }
            
                // Stepping below 0 searches from the top for the highest entry whose ReqLevel the
                // player has reached.
                betIndex--;
                if (betIndex < 0)
                {
                    for (int i=bets.Count-1;i>=0;i--)
                    {
                        if (bets[i].ReqLevel<=Singleton<Gracz>.Instance.Level)
                        {
                            betIndex = i;
                            break;
                        }
                    }
                }
                
                Bet = bets[betIndex].Bet;
                orgBet = Bet;
            
                if (OnBetChange != null){
                    OnBetChange(Bet, DeckIndex);
                }
            
                inPlay = bet > 0 ? true : false;
            }));

        insuranceYes.onClick.Add(new EventDelegate(() =>
        {
            if (SoundManager.Instance != null){
                SoundManager.Instance.PlayClickSound();
            }

            // Yes and No only end the wait in AskForInsurance, which then reads Insured.
            insuranceOpen = false;
            Insured = true;
        }));

        insuranceNo.onClick.Add(new EventDelegate(() =>
        {
            if (SoundManager.Instance != null){
                SoundManager.Instance.PlayClickSound();
            }

            insuranceOpen = false;
        }));

        Reset();
    }

    public override void CleanUp()
    {
        Reset();
        // Undoes the increment made in Setup.
        decksCount--;

        base.CleanUp();

        increaseButton.onClick.Clear();
        decreaseButton.onClick.Clear();
        OnBetChange = null;
        insuranceYes.onClick.Clear();
        insuranceNo.onClick.Clear();
    }

    public override void Reset()
    {
        base.Reset();
        
        // A zero orgBet means no stake was ever picked, so Bet keeps its current value.
        if (orgBet > 0)
        {
            Bet = orgBet;
        }
        inPlay = bet > 0 ? true : false;

        if (OnBetChange != null)
        {
            OnBetChange(Bet, DeckIndex);
        }

        splitted = false;
        ToggleBetButtons(true);
        SetActive("szare");
        // Drops handlers attached during the last insurance phase, since deal attaches new ones
        // every round.
        OnInsuranceChange = null;

        Insurance = 0;
        SetActive("szare");
        betLabel.gameObject.SetActive(true);
        insuranceLabel.gameObject.SetActive(false);
        winLabel.gameObject.SetActive(false);
        insuranceContainer.SetActive(false);
    }

    public void Split(BlackjackPlayerDeckController newCtr)
    {
        newCtr.Setup();
        // Undoes the increment from newCtr.Setup, so creating the split hand leaves the count
        // where it was.
        decksCount--;

        newCtr.Bet = Bet;
        newCtr.inPlay = true;

        newCtr.cards.Add(cards[1]);
        newCtr.createPrefab(newCtr.cards[0], false);

        newCtr.ToggleBetButtons(false);
        newCtr.splitted = true;

        // CanSplit requires two cards of the same rank, aces excluded, so halving gives one card's
        // value: two eights totalling 16 leave 8.
        Points /= 2;

        cards.RemoveAt(1);
        // Both the grid's child list entry and the card object are removed, so the remaining card
        // repositions alone.
        cardsGrid.GetChildList().RemoveAt(1);
        GameObject.Destroy(cardsGrid.transform.GetChild(1).gameObject);
        cardsGrid.Reposition();

    }

    /// <summary>
    /// Shows the prompt and polls every frame until a Yes or No click clears insuranceOpen; a
    /// HideInsuranceWindow call ends it with no event. A Yes sets Insurance to half the stake (Bet
    /// 100 gives 50) before OnInsuranceChange reports it.
    /// </summary>
    public IEnumerator AskForInsurance(float balance)
    {
        insuranceContainer.SetActive(true);
        insuranceOpen = true;
        closeInsurance = false;
        Insured = false;

        while (insuranceOpen)
        {
            if (closeInsurance)
            {
                yield break;
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }
        if (OnInsuranceChange != null)
        {
            if (Insured)
            {
                Insurance = Bet / 2f;
            }

            OnInsuranceChange(Insurance, DeckIndex);
        }

        insuranceContainer.SetActive(false);
        if (Insured)
        {
            insuranceLabel.gameObject.SetActive(true);
        }
    }

    public bool CanInsure(float balance)
    {
        // Insurance costs half the stake and can be bought once per round: Bet 100 needs a balance
        // of at least 50.
        return Bet / 2f <= balance && Insurance == 0;
    }

    public void HideInsuranceWindow()
    {
        closeInsurance = true;
        insuranceContainer.SetActive(false);
    }

    public void ClearInsurance()
    {
        Insurance = 0;
        insuranceLabel.gameObject.SetActive(false);
    }

    public bool InPlay()
    {
        return inPlay;
    }

    public bool CanSplit(float balance)
    {
        try
        {
            // Requires two cards of equal rank other than aces, a balance that covers a second
            // stake, and a hand not made by a split. With fewer than two cards the index throws
            // and the result is false.
            return cards[0].Rank != Card.Ranks.ACE && cards[1].Rank != Card.Ranks.ACE && cards[0].Rank == cards[1].Rank && Bet <= balance && !splitted;
        }
        catch (ArgumentOutOfRangeException)
        {
            return false;
        }
    }

    public void SetActive(string name)
    {
        // Maps state names to indicator sprites. Any other name falls through to szareBet, and
        // blackjack also starts the sprite animation.
        if (name.Equals("green"))
        {
            activeIndicator.spriteName = "zielone";
        }
        else if (name.Equals("blackjack"))
        {
            activeIndicator.spriteName = "niebieski";
            blackJackSprite.startAnimation();
        }
        else if (name.Equals("red"))
        {
            activeIndicator.spriteName = "czerwone";
        }
        else if (name.Equals("szare"))
        {
            activeIndicator.spriteName = "szare";
        }
        else
        {
            activeIndicator.spriteName = "szareBet";
        }
    }

    public void ToggleBetButtons(bool visible)
    {
        increaseButton.gameObject.SetActive(visible);
        decreaseButton.gameObject.SetActive(visible);
    }

    /// <summary>
    /// Clears the grid's list, then destroys each card object after collecting them into a separate
    /// list.
    /// </summary>
    public void ClearSplit()
    {
        cardsGrid.GetChildList().Clear();
        List<GameObject> childs = new List<GameObject>();

        foreach (Transform child in cardsGrid.transform)
        {
            childs.Add(child.gameObject);
        }
        childs.ForEach(child => GameObject.Destroy(child));
    }

    public void BetDouble()
    {
        Bet *= 2;
    }

    public bool CanDouble(float balance)
    {
        // Doubling needs a balance that covers a second stake equal to Bet.
        return Bet <= balance;
    }

    /// <summary>
    /// Settles the spot: it leaves play, deckWin keeps the payout, and the bet label gives way to
    /// the win label. Insurance is cleared here without any balance change.
    /// </summary>
    public void SetWin(float win)
    {
        inPlay = false;
        deckWin = win;
        winLabel.text = win.KiloFormat();
        winLabel.gameObject.SetActive(true);
        betLabel.gameObject.SetActive(false);
        ClearInsurance();
    }
}
