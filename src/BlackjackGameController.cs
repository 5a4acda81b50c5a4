/*
 * Runs a blackjack round across several player spots and one dealer hand, driven by coroutines
 * started from the bottom panel's button events. OnEnable wires the Deal, Hit, Stand, Split and
 * Double events and each spot's bet-change event, and takes every even-indexed entry of
 * playerDeckInitial as a playable spot while hiding the odd entry after it for a later split. deal
 * charges the stakes, deals two cards round-robin, runs insurance and settles naturals; then
 * nextDeckInPlay walks currentDeckIndex through playerDecks so hit, stand, split and doubleup act
 * on currentDeck. When no spot is left to play, stand plays out the dealer and settles, and
 * resetGame rebuilds the table. Balance, experience and wins are kept on Singleton<Gracz>.Instance
 * and committed after each settled spot.
 */
using System.Collections.Generic;
using System.Collections;
using System;
using System.Linq;
using TorledorLib;
using UnityEngine;
using Extensions = TorledorLib.Extensions;

public class BlackjackGameController : GameBase
{
    public InGameController inGC;

    /// <summary>
    /// Base delay in seconds after each dealt card; the other pauses in this class are multiples of
    /// it.
    /// </summary>
    private readonly static float DEAL_TIME = 0.4f;
    /// <summary>
    /// One generator shared by the dealer and every spot, so all draws for the table come from it.
    /// </summary>
    private CardRandomizer cardRandomizer;
    /// <summary>
    /// Stake per playable spot, indexed by the spot's DeckIndex and summed into totalBets on every
    /// bet change.
    /// </summary>
    private int[] bets;
    private int totalBets;
    /// <summary>
    /// Index into playerDecks of the next spot nextDeckInPlay will inspect, so once a spot is
    /// chosen it sits one past currentDeck; it is zero between rounds.
    /// </summary>
    private int currentDeckIndex;
    /// <summary>
    /// The spot whose turn it is; hit, stand, split and doubleup all act on it.
    /// </summary>
    private BlackjackPlayerDeckController currentDeck;
    /// <summary>
    /// Spots taking part this round, in play order; a split inserts a hand into it, so the list can
    /// grow during a round.
    /// </summary>
    private List<BlackjackPlayerDeckController> playerDecks;
    private BlackjackBottomPanelController bottomPanel;

    public BlackjackBottomPanelController bottomPanel3D;
    public BlackjackBottomPanelController bottomPanelVR;
    /// <summary>
    /// Slots in pairs: an even index is a playable spot and the odd slot right after it receives
    /// the second hand of that spot's split.
    /// </summary>
    public BlackjackPlayerDeckController[] playerDeckInitial;
    public BlackjackCasinoDeckController casinoDeck;
    public GameObject winContainer;
    public Vector3 deckScale;

    /// <summary>
    /// Reports the active scene's name to the analytics logger once the object starts.
    /// </summary>
    void Start()
    {
        GameAnalitics.LogSceneLoad(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public override void Setup(int i) { Debug.Log(i); }

    void OnEnable()
    {
        base.OnEnable();

        bottomPanel = bottomPanelVR;
        bottomPanel.Setup();

        // Each handler starts its action as a separate coroutine; every action switches the
        // relevant panel buttons off before its first wait.
        bottomPanel.DealClick += delegate(object sender, EventArgs args)
                {
                    StartCoroutine(deal());
                };

        bottomPanel.HitClick += delegate(object sender, EventArgs args)
        {
                StartCoroutine(hit());
        };

        bottomPanel.StandClick += delegate(object sender, EventArgs args)
        {
                StartCoroutine(stand());
        };

        bottomPanel.SplitClick += delegate(object sender, EventArgs args)
        {
                StartCoroutine(split());
        };

        bottomPanel.DoubleClick += delegate(object sender, EventArgs args)
        {
                StartCoroutine(doubleup());
        };


        // Reset before the spots run Setup, which hands out this counter as DeckIndex, so the
        // playable spots get 0, 1, 2 and so on, matching the indices of bets.
        BlackjackPlayerDeckController.decksCount = 0;

        playerDecks = new List<BlackjackPlayerDeckController>();

        for (int i = 0; i < playerDeckInitial.Length; i++)
        {
            BlackjackPlayerDeckController deck = playerDeckInitial[i];

            // Example: with six slots, indices 0, 2 and 4 become spots and 1, 3 and 5 stay hidden
            // as split targets.
            if (i % 2 == 0)
            {
                playerDecks.Add(deck);
                deck.transform.localScale = deckScale;
            }
            else
            {
                deck.gameObject.SetActive(false);
            }
        }

        foreach (BlackjackPlayerDeckController deck in playerDecks)
        {
            deck.Setup();
            // Writes the new stake into bets, recomputes totalBets and enables Deal only while the
            // total is nonzero. The handler fires only on later clicks or Reset calls, which come
            // after bets is created below.
            deck.OnBetChange += delegate(int bet, int index)
            {
                bets[index] = bet;
                totalBets = bets.Sum();

                bottomPanel.SetDealHitActive(true);

                if (totalBets == 0) {
                    bottomPanel.SetDealHitActive(false);
                }
            };
        }

        casinoDeck.Setup();

        cardRandomizer = new CardRandomizer();

        // One stake entry per playable spot: half the slot count, rounded down by integer
        // division.
        bets = new int[playerDeckInitial.Length/2];
        totalBets = 0;

        // No turn is open yet; deal fills currentDeck through nextDeckInPlay.
        currentDeckIndex = 0;
        currentDeck = null;
    }

    void OnDisable()
    {
        // Each spot's CleanUp runs Reset, which raises OnBetChange and writes into bets, so bets
        // is set to null only after every spot has been cleaned up.
        bottomPanel.CleanUp();
        foreach (BlackjackPlayerDeckController deck in playerDecks)
        {
            deck.CleanUp();
        }
        casinoDeck.CleanUp();

        cardRandomizer = null;
        bets = null;

        base.OnDisable();
    }

    /// <summary>
    /// Starts a round: checks the total stake against the balance, charges it, deals two cards to
    /// the dealer and to each staked spot, runs insurance, settles dealer and player naturals, and
    /// then hands the first unsettled spot to the player.
    /// </summary>
    IEnumerator deal()
    {

        // Outside 3D mode an empty table does nothing. In 3D mode a deal with no stake goes on,
        // deals only to the dealer, finds every spot done and resets.
        if (!Singleton<Gracz>.Instance.Is3Dmode && totalBets == 0){ yield break; }
        // Only the total is checked, and this happens before anything is charged or dealt.
        if (Singleton<Gracz>.Instance.Balance < totalBets){
            DialogWindowManager.Instance.ShowNoFoundsDialog();
            yield break;
        }

        // Bet buttons stay hidden for the round; each spot's Reset turns them back on.
        foreach (BlackjackPlayerDeckController deck in playerDecks){
            deck.ToggleBetButtons(false);
        }

        // Only the dealer's first card is dealt with flipped set to true. Every later card gets
        // false, and card 0 is the one that FlipCard(0) turns later.
        bool flipped = true;
        bottomPanel.SetDealHitActive(false);

        if (Krupierka.Instance != null)
        {
            Krupierka.Instance.Rozdaj();
            yield return new WaitForSeconds(0.5f);
        }

        // All stakes are charged here, so every payout below includes the returned stake in its
        // win amount.
        Singleton<Gracz>.Instance.Balance -= totalBets;

        // Experience and bet statistics are recorded per staked spot; CurrentBet ends up holding
        // the last staked spot's bet.
        foreach (var pDeck in playerDecks){
            if (pDeck.Bet > 0)
            {
                Singleton<Gracz>.Instance.AddExperience(Settings.GAME_BETS[pDeck.betIndex].BetExp);
                Singleton<Gracz>.Instance.CurrentBet = pDeck.Bet;

                Singleton<Gracz>.Instance.BetPlayed();
            }
        }

        // Two passes, each giving one card to the dealer and then one to every staked spot. With
        // spots A and B the order is dealer, A, B, dealer, A, B; spots with no stake are skipped.
        for (int i = 0; i < 2; i++)
        {

            casinoDeck.DealCard(cardRandomizer, flipped);
            flipped = false;
            yield return new WaitForSeconds(DEAL_TIME);

            foreach (BlackjackPlayerDeckController deck in playerDecks)
            {
                if (!deck.InPlay()) continue;

                deck.DealCard(cardRandomizer);
                yield return new WaitForSeconds(DEAL_TIME);
            }
        }

        // finishedCounter counts open prompts: it goes up for each prompt shown and down for each
        // answer or forced close, and the loop below waits for it to reach zero.
        if (casinoDeck.InsuranceAvailable())
        {
            int finishedCounter = 0;
            float totalInsurance = 0;

            foreach (BlackjackPlayerDeckController deck in playerDecks)
            {

                // A spot already on 21, or one whose remaining balance cannot cover half its
                // stake, gets no prompt.
                if (deck.InPlay() && deck.CanInsure(Singleton<Gracz>.Instance.Balance) && deck.Points < 21)
                {
                    StartCoroutine(deck.AskForInsurance(Singleton<Gracz>.Instance.Balance));
                    finishedCounter++;

                    // StartCoroutine runs the prompt only up to its first wait, and
                    // OnInsuranceChange is raised after that wait, so attaching this handler on
                    // the next line is in time.
                    deck.OnInsuranceChange += delegate(float insurance, int index)
                    {
                        // A no answer adds 0 because Insurance stays 0. Example: balance 80 and
                        // two spots betting 100 are both offered 50. After the first says yes, 80
                        // - 50 = 30 is under 50, so the other open prompt is closed and counted as
                        // finished.
                        totalInsurance += insurance;
                        finishedCounter--;

                        foreach (BlackjackPlayerDeckController otherDeck in playerDecks)
                        {
                            // Uses the balance minus insurance already taken, since insurance is
                            // only charged later, when the dealer turns out not to have 21. Only a
                            // prompt still open is closed and counted.
                            if (otherDeck.InPlay() && !otherDeck.CanInsure(Singleton<Gracz>.Instance.Balance - totalInsurance) && otherDeck.DeckIndex != index && !otherDeck.Insured && otherDeck.insuranceContainer.activeSelf)
                            {
                                otherDeck.HideInsuranceWindow();
                                finishedCounter--;
                            }
                        }
                    };
                }
            }

            // All panel buttons stay off while prompts are open; later steps switch on only the
            // buttons the next state needs.
            bottomPanel.SetAllButtonsActive(false);
            inGC.RefreshButtons();

            // Polls once per frame. With no eligible spot the counter is already zero and the loop
            // is skipped.
            while (finishedCounter > 0)
            {
                yield return new WaitForSeconds(Time.deltaTime);
            }

            inGC.RefreshButtons();

            yield return new WaitForSeconds(DEAL_TIME * 3);


        }

        // The dealer has 21 with two cards. Card 0 is turned, and every spot in play is settled
        // now, without a player turn.
        if (casinoDeck.Points == 21)
        {
            yield return StartCoroutine(casinoDeck.FlipCard(0));

            foreach (BlackjackPlayerDeckController deck in playerDecks)
            {
                if (!deck.InPlay()) continue;

                float win = 0;
                int exp = 0;
                if (deck.Points == 21)
                {
                    // Both hands hold 21, so the win equals the stake: the bet is returned with no
                    // profit.
                    win = deck.Bet;
                    exp = Settings.GAME_BETS[deck.betIndex].BetExp;
                    deck.SetActive("blackjack");
                }
                else
                {
                    deck.SetActive("red");
                }

                if (win > 0)
                {
                    Singleton<Gracz>.Instance.Balance += win;
                    Singleton<Gracz>.Instance.AddExperience(exp);
                    Singleton<Gracz>.Instance.CurrentWin = win;
                }

                if (deck.Insurance > 0)
                {
                    // Insurance pays twice its amount and was never charged on this branch.
                    // Example: Bet 100 insured for 50 loses its 100 and receives 100 here, ending
                    // level.
                    Singleton<Gracz>.Instance.Balance += deck.Insurance * 2;
                }

                Singleton<Gracz>.Instance.CommitToCloud(false);

                // SetWin takes the spot out of play and stores the amount in deckWin.
                deck.SetWin(win);

                yield return new WaitForSeconds(DEAL_TIME * 5);

            }

            yield return new WaitForSeconds(DEAL_TIME * 5);
            resetGame();

            yield break;
        }
        else
        {
            // The dealer has no 21, so insurance is charged now and cleared; a spot that refused
            // insurance has Insurance 0 and pays nothing.
            foreach (BlackjackPlayerDeckController deck in playerDecks)
            {
                if (!deck.InPlay()) continue;

                Singleton<Gracz>.Instance.Balance -= deck.Insurance;
                deck.ClearInsurance();
                deck.SetActive("szare");
            }
        }

        // last21 stays true only while consecutive in-play spots from the start hold 21. The first
        // spot without 21 ends the payouts here, and a later natural is paid by checkNextDeck when
        // its turn comes.
        bool last21 = true;

        foreach (BlackjackPlayerDeckController deck in playerDecks)
        {
            if (!deck.InPlay()) continue;

            if (last21)
            {
                if (deck.Points == 21)
                {
                    deck.SetActive("blackjack");
            
                    // A natural pays 3 to 2 plus the returned stake: Bet 100 gives 150 + 100 =
                    // 250. Experience follows the same ratio and is truncated to an int.
                    float win = deck.Bet * 1.5f + deck.Bet;
                    float exp = Settings.GAME_BETS[deck.betIndex].BetExp * 1.5f + Settings.GAME_BETS[deck.betIndex].BetExp;
            
                    if (win > 0)
                    {
                        Singleton<Gracz>.Instance.Balance += win;
                        Singleton<Gracz>.Instance.AddExperience((int)exp );
                        Singleton<Gracz>.Instance.CurrentWin = win;
                    }
            
                    Singleton<Gracz>.Instance.CommitToCloud(false);

                    deck.SetWin(win);

                    yield return new WaitForSeconds(DEAL_TIME * 4);
                }
                else
                {
                    last21 = false;
                }
            }
        }

        // Every spot may already be settled by naturals, or none was staked, so the table resets
        // without a player turn.
        if (allDecksDone())
        {
            yield return new WaitForSeconds(DEAL_TIME * 5);
            resetGame();
            yield break;
        }

        // Finds the first unsettled spot, which is the spot that stopped the natural scan above,
        // so it does not hold 21.
        nextDeckInPlay();
        currentDeck.SetActive("green");

        bottomPanel.SetDealHitActive(true);
        bottomPanel.ToggleHitDeal(true);
        bottomPanel.SetStandActive(true);

        // Double and Split are offered only when the balance covers another stake of the same
        // size.
        if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
        {
            bottomPanel.SetDoubleActive(true);
        }

        if (currentDeck.CanSplit(Singleton<Gracz>.Instance.Balance))
        {
            bottomPanel.SetSplitActive(true);
        }

        yield break;
    }

    /// <summary>
    /// Deals one card to currentDeck with all buttons off. A total of 21 or more settles the spot
    /// at once and passes the turn; otherwise Hit and Stand come back on.
    /// </summary>
    IEnumerator hit()
    {
        bottomPanel.SetStandActive(false);
        bottomPanel.SetDealHitActive(false);
        bottomPanel.SetDoubleActive(false);
        bottomPanel.SetSplitActive(false);

        currentDeck.DealCard(cardRandomizer);
        yield return new WaitForSeconds(DEAL_TIME);

        // At 21 the spot is paid twice its stake without waiting for the dealer (Bet 50 returns
        // 100). Over 21 it is settled with a win of 0.
        if (currentDeck.Points > 21 || currentDeck.Points == 21)
        {
            float win = 0;
            int exp = 0;
            if (currentDeck.Points == 21)
            {
                win = currentDeck.Bet * 2;
                exp = Settings.GAME_BETS[currentDeck.betIndex].BetExp * 2;
            }
            if (currentDeck.Points > 21)
            {
                currentDeck.SetActive("red");
            }
            if (currentDeck.Points == 21)
            {
                currentDeck.SetActive("green");
            }

            currentDeck.SetWin(win);

            if (win > 0)
            {
                Singleton<Gracz>.Instance.Balance += win;
                Singleton<Gracz>.Instance.AddExperience(exp);
                Singleton<Gracz>.Instance.CurrentWin = win;
            }

            Singleton<Gracz>.Instance.CommitToCloud(false);

            // With no later spot in play: if every spot is settled the table resets with no dealer
            // play; otherwise earlier spots stood and are still in play, so stand plays out the
            // dealer.
            if (!nextDeckInPlay())
            {
                if (allDecksDone())
                {
                    yield return new WaitForSeconds(DEAL_TIME * 3);
                    resetGame();
                    yield break;
                }
                yield return StartCoroutine(stand());
                yield break;
            }
            else
            {
                // checkNextDeck is not awaited, but it runs synchronously up to its first wait, so
                // a natural on the new spot is already paid when it returns here.
                StartCoroutine(checkNextDeck());
            }

            yield return new WaitForSeconds(DEAL_TIME * 2);

            // checkNextDeck may have settled the last spot and started the dealer's play, or reset
            // the table (currentDeckIndex back to 0): no player action is open then.
            if (currentDeckIndex == 0 || !currentDeck.InPlay())
            {
                yield break;
            }

            if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetDoubleActive(true);
            }

            if (currentDeck.CanSplit(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetSplitActive(true);
            }
        }

        // Reached when the spot stays under 21, and after a move to a fresh spot, so Hit and Stand
        // apply to the current currentDeck.
        bottomPanel.SetStandActive(true);
        bottomPanel.SetDealHitActive(true);
    }

    /// <summary>
    /// Follows a move to a new spot. A spot holding 21 is paid as a natural and the turn passes on,
    /// which repeats through consecutive naturals; otherwise the spot is marked green.
    /// </summary>
    IEnumerator checkNextDeck()
    {
        if (currentDeck.Points == 21)
        {
            // Natural payout of 3 to 2 plus the stake: Bet 40 gives 60 + 40 = 100.
            float win = currentDeck.Bet * 1.5f + currentDeck.Bet;

            currentDeck.SetWin(win);

            if (win > 0)
            {
                Singleton<Gracz>.Instance.Balance += win;

                float exp=1.5f*Settings.GAME_BETS[currentDeck.betIndex].BetExp+Settings.GAME_BETS[currentDeck.betIndex].BetExp;
                Singleton<Gracz>.Instance.AddExperience((int)exp);
                Singleton<Gracz>.Instance.CurrentWin = win;
            }

            Singleton<Gracz>.Instance.CommitToCloud(false);


            currentDeck.SetActive("blackjack");
            // If no later spot is in play, the table resets when every spot is settled; otherwise
            // stand plays the dealer against the spots that stood.
            if (!nextDeckInPlay())
            {
                if (allDecksDone())
                {
                    resetGame();
                    yield break;
                }
                else
                {
                    StartCoroutine(stand());
                    yield break;
                }
            }
            else
            {
                // Pauses so the natural shows before the next spot goes through the same check.
                yield return new WaitForSeconds(DEAL_TIME * 3);
                StartCoroutine(checkNextDeck());
            }
        }

        currentDeck.SetActive("green");
    }

    /// <summary>
    /// Ends currentDeck's turn. If another spot is in play it becomes current and is checked for a
    /// natural; otherwise the dealer's hand is turned, drawn out, and compared with every spot
    /// still in play.
    /// </summary>
    IEnumerator stand()
    {
        print("stand");

        // currentDeck may already be settled when stand is reached from hit, doubleup or
        // checkNextDeck, so its indicator changes only while it is still in play.
        if (currentDeck.InPlay())
        {
            currentDeck.SetActive("szare");
        }
        bottomPanel.SetDoubleActive(false);
        bottomPanel.SetSplitActive(false);

        if (!nextDeckInPlay())
        {
            print("no more decks");

            bottomPanel.SetStandActive(false);
            bottomPanel.SetDealHitActive(false);

            yield return StartCoroutine(casinoDeck.FlipCard(0));
            yield return new WaitForSeconds(DEAL_TIME);

            // The dealer draws until Points first reaches 17 or more.
            while (casinoDeck.Points < 17)
            {
                casinoDeck.DealCard(cardRandomizer);
                yield return new WaitForSeconds(DEAL_TIME);
            }

            yield return new WaitForSeconds(DEAL_TIME);

            foreach (BlackjackPlayerDeckController deck in playerDecks)
            {
                if (!deck.InPlay()) continue;

                float win = 0;
                int exp = 0;

                // Beating the dealer or a dealer total over 21 pays twice the stake with double
                // experience; equal totals return the stake with no experience. Example: 19
                // against 22 pays 2 × Bet, and 18 against 18 returns Bet.
                if (deck.Points > casinoDeck.Points || casinoDeck.Points > 21)
                {
                    deck.SetActive("green");
                    win = 2 * deck.Bet;
                    exp = 2 * Settings.GAME_BETS[deck.betIndex].BetExp;
                }
                else if (deck.Points == casinoDeck.Points)
                {
                    deck.SetActive("green");
                    win = deck.Bet;
                }

                // A losing spot, or one whose own total is past 21, gets the red indicator in
                // place of the one set above.
                if (win == 0 || deck.Points > 21)
                {
                    deck.SetActive("red");
                }

                if (win > 0)
                {
                    Singleton<Gracz>.Instance.Balance += win;
                    Singleton<Gracz>.Instance.AddExperience(exp);
                    Singleton<Gracz>.Instance.CurrentWin = win;

                }

                Singleton<Gracz>.Instance.CommitToCloud(false);
                deck.SetWin(win);

                yield return new WaitForSeconds(DEAL_TIME * 2);

            }

            yield return new WaitForSeconds(DEAL_TIME * 5);

            resetGame();
        }
        else
        {
            // Another spot is now current: Double and Split are offered if affordable, then the
            // spot is checked for a natural.
            if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetDoubleActive(true);
            }

            if (currentDeck.CanSplit(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetSplitActive(true);
            }

            currentDeck.SetActive("green");
            yield return StartCoroutine(checkNextDeck());
        }
    }

    /// <summary>
    /// Moves currentDeck's second card to the hidden slot paired with it, charges a second equal
    /// stake, inserts that slot into play order right after the current spot, and deals one new
    /// card to each hand.
    /// </summary>
    IEnumerator split()
    {
        bottomPanel.SetSplitActive(false);

        // index is the position in play order and slotIndex the position among all slots. Example:
        // a spot in slot 2 at playerDecks index 1 pairs with slot 3, which is inserted at index 2.
        int index = playerDecks.IndexOf(currentDeck);
        int slotIndex = playerDeckInitial.ToList().IndexOf(currentDeck);
        BlackjackPlayerDeckController newDeck = playerDeckInitial[slotIndex + 1];

        // CanSplit already required Bet <= balance before Split was offered.
        Singleton<Gracz>.Instance.Balance -= currentDeck.Bet;

        // currentDeckIndex already points one past currentDeck, so the inserted hand is the one
        // nextDeckInPlay returns next.
        playerDecks.Insert(index + 1, newDeck);

        currentDeck.Split(newDeck);
        currentDeck.transform.localScale = deckScale;

        bottomPanel.SetDoubleActive(false);
        bottomPanel.SetSplitActive(false);
        bottomPanel.SetStandActive(false);
        bottomPanel.SetDealHitActive(false);

        newDeck.gameObject.SetActive(true);

        yield return new WaitForSeconds(DEAL_TIME);

        currentDeck.DealCard(cardRandomizer);
        yield return new WaitForSeconds(DEAL_TIME);

        newDeck.DealCard(cardRandomizer);

        bottomPanel.SetStandActive(true);
        bottomPanel.SetDealHitActive(true);

        // Only Double is offered again for the first hand; Split stays off.
        if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
        {
            bottomPanel.SetDoubleActive(true);
            yield break;
        }
    }

    /// <summary>
    /// Charges a second stake, doubles Bet and deals exactly one card. A total of 21 is paid at
    /// once at twice the doubled stake (Bet 50 becomes 100 and pays 200), over 21 loses, and
    /// anything lower waits for the dealer.
    /// </summary>
    IEnumerator doubleup()
    {
        Singleton<Gracz>.Instance.Balance -= currentDeck.Bet;
        currentDeck.BetDouble();

        bottomPanel.SetSplitActive(false);
        bottomPanel.SetStandActive(false);
        bottomPanel.SetDealHitActive(false);
        bottomPanel.SetDoubleActive(false);

        currentDeck.DealCard(cardRandomizer);
        yield return new WaitForSeconds(DEAL_TIME);

        if (currentDeck.Points == 21 || currentDeck.Points > 21)
        {
            float win = 0;
            int exp = 0;
            if (currentDeck.Points == 21)
            {
                win = currentDeck.Bet * 2;
                exp = Settings.GAME_BETS[currentDeck.betIndex].BetExp * 2;
            }

            if (win > 0)
            {
                Singleton<Gracz>.Instance.Balance += win;
                Singleton<Gracz>.Instance.AddExperience(exp);
                Singleton<Gracz>.Instance.CurrentWin = win;
            }
            
            Singleton<Gracz>.Instance.CommitToCloud(false);
            currentDeck.SetWin(win);

            if (currentDeck.Points == 21)
            {
                currentDeck.SetActive("green");
            }
            if (currentDeck.Points > 21)
            {
                currentDeck.SetActive("red");
            }

            if (!nextDeckInPlay())
            {
                if (allDecksDone())
                {
                    yield return new WaitForSeconds(DEAL_TIME * 3);
                    resetGame();
                    yield break;
                }
                else
                {
                    yield return StartCoroutine(stand());
                    yield break;
                }
            }
            else
            {
                StartCoroutine(checkNextDeck());

                yield return new WaitForSeconds(DEAL_TIME * 2);

                // As in hit: no player action is open once checkNextDeck has moved on.
                if (currentDeckIndex == 0 || !currentDeck.InPlay())
                {
                    yield break;
                }

                if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
                {
                    bottomPanel.SetDoubleActive(true);
                }

                if (currentDeck.CanSplit(Singleton<Gracz>.Instance.Balance))
                {
                    bottomPanel.SetSplitActive(true);
                }
            }
        }
        else
        {
            // Under 21 the spot stays in play with its doubled Bet for the dealer comparison in
            // stand, and the turn passes on.
            currentDeck.SetActive("szare");

            if (!nextDeckInPlay())
            {
                yield return StartCoroutine(stand());
                yield break;
            }
            else
            {
                StartCoroutine(checkNextDeck());
            }

            // As in hit: no player action is open once checkNextDeck has moved on.
            if (currentDeckIndex == 0 || !currentDeck.InPlay())
            {
                yield break;
            }

            if (currentDeck.CanDouble(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetDoubleActive(true);
            }

            if (currentDeck.CanSplit(Singleton<Gracz>.Instance.Balance))
            {
                bottomPanel.SetSplitActive(true);
            }
        }

        bottomPanel.SetStandActive(true);
        bottomPanel.SetDealHitActive(true);
    }

    /// <summary>
    /// Returns the table to its pre-deal state: panel and dealer are reset and playerDecks is
    /// rebuilt from the even slots, so split hands drop out of play order.
    /// </summary>
    private void resetGame()
    {
        float win = 0;
        foreach (BlackjackPlayerDeckController deck in playerDecks)
        {
            win += deck.deckWin;
        }

        // Zeroed here and refilled by the OnBetChange calls from each spot's Reset below, so the
        // previous stakes are ready for the next deal.
        totalBets = 0;
        currentDeckIndex = 0;

        bottomPanel.Reset();
        casinoDeck.Reset();

        playerDecks.Clear();

        for (int i = 0; i < playerDeckInitial.Length; i++)
        {
            BlackjackPlayerDeckController deck = playerDeckInitial[i];

            if (i % 2 == 0)
            {
                playerDecks.Add(deck);
                deck.transform.localScale = deckScale;
                deck.Reset();
            }
            else
            {
                // Split slots lose their card objects and stay hidden until the next split.
                deck.ClearSplit();
                deck.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Moves currentDeckIndex forward to the first spot still in play, makes it currentDeck and
    /// leaves the index one past it. Returns false, with currentDeck unchanged, at the end of the
    /// list. Example: [A settled, B in play] from 0 selects B and leaves the index at 2.
    /// </summary>
    private bool nextDeckInPlay()
    {
        while (currentDeckIndex < playerDecks.Count)
        {
            BlackjackPlayerDeckController deck = playerDecks[currentDeckIndex];

            if (deck.InPlay())
            {
                currentDeck = deck;
                currentDeckIndex++;
                return true;
            }
            else
            {
                currentDeckIndex++;
            }
        }

        return false;
    }

    /// <summary>
    /// True when no spot in playerDecks is in play, including an empty list. Because it also checks
    /// spots before currentDeckIndex, callers can tell "all settled" apart from "earlier spots
    /// stood and wait for the dealer".
    /// </summary>
    private bool allDecksDone()
    {
        bool done = true;
        foreach (BlackjackPlayerDeckController deck in playerDecks)
        {
            if (deck.InPlay())
            {
                done = false;
            }
        }

        return done;
    }
}
