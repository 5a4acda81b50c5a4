/*
 * Runs a draw-poker round. PrepareDeal charges the chosen bet, draws a new hand and shows it, and
 * Deal redraws the marked cards, scores the hand, pays out and shows the result. The bottom panel
 * calls these two coroutines in turn, and the deck panel plays the card animations. RanksChecker
 * scores a five-card hand as a payout multiplier together with the hand's name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;

public class PokerGameController : GameBase 
{
    private int bet;
    private int betIndex;
    private CardRandomizer cardRandomizer;
    private List<Card> deck;

    public InGameController inGC;

    public int Win
    {
        get;
        private set;
    }

    public GameObject winContainer;
    public UILabel winLabel;

    private BottomPanelController bottomPanel;
    public BottomPanelController bottomPanel3D;
    public BottomPanelController bottomPanelVR;
    public DeckPanelController deckPanel;
    public RanksChecker rankChecker;

    private void Start()
    {
        GameAnalitics.LogSceneLoad(SceneManager.GetActiveScene().name);
    }
	
    public override void Setup(int i)
    {
        Debug.Log(i);
    }

    private void OnEnable()
    {
        base.OnEnable ();
		deck = new List<Card>(5);
        // Only one of the two bottom panels is used, chosen by the player's 3D mode; the other is
        // hidden.
        if (Gracz.Instance.Is3Dmode) {
            bottomPanel = bottomPanel3D;
            bottomPanelVR.gameObject.SetActive(false);
        } else {
            bottomPanel = bottomPanelVR;
            bottomPanel3D.gameObject.SetActive(false);
        }
        bottomPanel.Setup(this, Gracz.Instance);
        deckPanel.Setup();
        cardRandomizer = new CardRandomizer();
        rankChecker = new RanksChecker();
    }

    private void OnDisable()
    {
        bottomPanel.Cleanup();
        deckPanel.Cleanup();
        cardRandomizer = null;
        deck = null;
        base.OnDisable();
    }

    public IEnumerator PrepareDeal(int _betIndex)
    {
        betIndex = _betIndex;

        bet = Settings.GAME_BETS[betIndex].Bet;
        Gracz.Instance.Balance -= bet;
        Gracz.Instance.CurrentBet = bet;
        Gracz.Instance.BetPlayed();
        Gracz.Instance.AddExperience(Settings.GAME_BETS[betIndex].BetExp);

        deck = cardRandomizer.NewDeck();

        Krupierka.Instance.Rozdaj(); // krupierka
        yield return new WaitForSeconds(0.6f);

        yield return StartCoroutine(deckPanel.PrepareDeal(this.deck));

        inGC.RefreshButtons();
    }

    public IEnumerator Deal()
    {
        BitArray bits = deckPanel.SelectedCards;
        for(int i = 0; i < deck.Capacity; i++)
        {
            // A set bit means the player did not hold that card, so it is replaced; the current
            // hand is passed to the randomizer along with the draw.
            if(bits[i])
            {
                deck[i] = cardRandomizer.NewCard(deck); 
            }
        }
        yield return StartCoroutine(deckPanel.Deal(deck));
        string win = string.Empty;
        // Check returns a multiplier, so the payout is multiplier times bet, and the experience
        // below is the same multiplier times the bet's experience value.
        this.Win = rankChecker.Check(this.deck, ref win) * bet;
        bottomPanel.SetWin(Win);
        if (Win > 0)
        {
            Gracz.Instance.Balance += Win;
            int exp = rankChecker.Check(this.deck, ref win) * Settings.GAME_BETS[betIndex].BetExp;
            Gracz.Instance.AddExperience(exp);
            Gracz.Instance.CurrentWin = Win;
        }
        
        Gracz.Instance.CommitToCloud(false);
        Krupierka.Instance.Tasuj(); // krupierka
        if (Win > 0)
        {
            // Sound tiers follow the multiplier: jacks or better plays 0, two pairs and three of a
            // kind play 1, straight, flush and full house play 2, four of a kind plays 3, and
            // straight flush and royal flush play 4; with a bet of 100, a full house pays 900,
            // which is at least 400 and below 2400, so tier 2.
            if(Win >= bet * 2 && Win < bet * 4){
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayWinSound(1);
            } else if(Win >= bet * 4 && Win < bet * 24) {
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayWinSound(2);
            } else if(Win >= bet * 24 && Win < bet * 49) {
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayWinSound(3);
            } else if(Win >= bet * 49) {
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayWinSound(4);
            } else  {
                if (SoundManager.Instance != null)
                    SoundManager.Instance.PlayWinSound(0);
            }
            yield return StartCoroutine(showResult(win));
        }
        else
        {
            yield return StartCoroutine(showResult("YOU LOSE"));
        }
        // The achievements check gets the multiplier itself, such as 9 for a full house, rather
        // than the payout.
        int winType = rankChecker.Check(this.deck, ref win);
        if (AchievementsManager.Instance != null)
        {
            AchievementsManager.Instance.CheckPokerWinType(winType);
        }
        yield return new WaitForSeconds(1f);
        deckPanel.ClearSelection();
    }

    private IEnumerator showResult(string text)
    {
        yield return new WaitForSeconds(1f);
        winLabel.text = text;
        winContainer.SetActive(true);
        yield return new WaitForSeconds(3f);
        winContainer.SetActive(false);
        bottomPanel.SetWin(0);
    }
}

public class RanksChecker
{
    public static int ROYAL_FLUSH = 250;
    public static int STRAIGHT_FLUSH = 50;
    public static int FOUR_OF_A_KIND = 25;
    public static int FULL_HOUSE = 9;
    public static int FLUSH = 6;
    public static int STRAIGHT = 4;
    public static int THREE_OF_A_KIND = 3;
    public static int TWO_PAIRS = 2;
    public static int JACKS_OR_BETTER = 1;

    /// <summary>
    /// Sorts the hand by rank, highest first, and tests hands from best to worst, returning at the
    /// first match; later tests rely on earlier ones having failed. The hand's name goes into win,
    /// which is left untouched when 0 is returned.
    /// </summary>
    public int Check(List<Card> deck, ref string win)
    {
        var sortedDeck = new List<Card>(deck).OrderByDescending(c => c.Rank).ToList();

        Card.Ranks tempRank = Card.Ranks.ACE;
        int i = 0;
        if (sortedDeck.GroupBy(c => c.Suit).ToList().Count == 1)
        {
            tempRank = Card.Ranks.ACE;
            i = 0;
            // A royal flush needs each next rank to be the enum value one below the last, starting
            // at ACE, all in one suit.
            for (; i < sortedDeck.Count; i++)
            {
                if (tempRank != sortedDeck[i].Rank)
                    break;
                tempRank--;
            }
            if (i == sortedDeck.Count) { win = "ROYAL FLUSH"; return ROYAL_FLUSH; }

            tempRank = sortedDeck[0].Rank;
            i = 0;
            for (; i < sortedDeck.Count - 1; i++)
            {
                // A straight needs each next rank exactly one lower than the one before; a
                // repeated rank or a gap stops the scan early.
                if (sortedDeck[i + 1].Rank < sortedDeck[i].Rank - 1 || sortedDeck[i + 1].Rank == sortedDeck[i].Rank)
                    break;
            }
            if (i == sortedDeck.Count - 1) { win = "STRAIGHT FLUSH"; return STRAIGHT_FLUSH; }
        }

        if (sortedDeck.GroupBy(c => c.Rank).Where(g => g.ToList().Count == 4).ToList().Count == 1)
        {
            win = "FOUR OF A KIND";
            return FOUR_OF_A_KIND;
        }
        // With four of a kind already excluded, two distinct ranks can only be three plus two.
        if (sortedDeck.GroupBy(c => c.Rank).ToList().Count == 2)
        {
            win = "FULL HOUSE";
            return FULL_HOUSE;
        }
        if (sortedDeck.GroupBy(c => c.Suit).ToList().Count == 1)
        {
            win = "FLUSH";
            return FLUSH;
        }

        tempRank = sortedDeck[0].Rank;
        i = 0;
        for (; i < sortedDeck.Count - 1; i++)
        {
            if (sortedDeck[i + 1].Rank < sortedDeck[i].Rank - 1 || sortedDeck[i + 1].Rank == sortedDeck[i].Rank)
                break;
        }
        if (i == sortedDeck.Count - 1)
        {
            win = "STRAIGHT";
            return STRAIGHT;
        }

        if (sortedDeck.GroupBy(c => c.Rank).Where(g => g.ToList().Count == 3).ToList().Count == 1)
        {
            win = "THREE OF A KIND";
            return THREE_OF_A_KIND;
        }
        // Three distinct ranks with no triple left means two pairs and a single card.
        if (sortedDeck.GroupBy(c => c.Rank).ToList().Count == 3)
        {
            win = "TWO PAIRS";
            return TWO_PAIRS;
        }
        // Only a pair among jacks, queens, kings and aces pays; lower pairs fall through to 0.
        if (sortedDeck.Where(c => c.Rank == Card.Ranks.ACE || c.Rank == Card.Ranks.KING || c.Rank == Card.Ranks.QUEEN || c.Rank == Card.Ranks.JACK).GroupBy(c => c.Rank).Where(g => g.ToList().Count == 2).ToList().Count == 1){
            win = "JACKS OR BETTER";
            return JACKS_OR_BETTER;
        }

        return 0;
    }
}
