/*
 * Builds the achievement list, restores completion flags saved in GameData, and keeps running
 * counters in a RuntimeVariables object. Start activates Google Play Games and signs in. Setup
 * must then be run as a coroutine before any event handling, because it fills AchievementsList and
 * GameVariables, starts the 60-second timer and subscribes to the player's events. Each handler
 * updates counters, raises OnGameVariablesChange and passes the new value to every incomplete
 * achievement of the matching type, which reports itself when its own test passes. The scene type
 * set on level load decides which per-game counter grows.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class AchievementsManager : MonoBehaviour
{
    /// <summary>
    /// Null until Setup runs. The public Check and Report methods iterate it without a null check,
    /// so they must not be called before Setup.
    /// </summary>
    public List<Achievement> AchievementsList;

    /// <summary>
    /// Assigned in Start, so it is null until this component's Start has run.
    /// </summary>
    public static AchievementsManager Instance = null;

    /// <summary>
    /// Raised after each counter change and whenever GameVariables is replaced. Listeners get this
    /// manager as sender and EventArgs.Empty.
    /// </summary>
    public EventHandler OnGameVariablesChange;

    /// <summary>
    /// True from the first step of Setup until its last. Setup yields frames in between, so other
    /// code can observe it set.
    /// </summary>
    public bool isSetupInProgress = false;
    
    /// <summary>
    /// Starts as None. While it is None, GameTimer adds no time and HandleGameCounters counts no
    /// play, though both still raise the change event.
    /// </summary>
    private Achievement.SceneType mSceneType = Achievement.SceneType.None;

    /// <summary>
    /// Only assigning through this setter raises OnGameVariablesChange. Edits to the object's own
    /// fields do not, which is why each handler calls CallOnGameVariablesChange itself.
    /// </summary>
    public RuntimeVariables GameVariables
    {
        get
        {
            return gameVariables;
        }
        set
        {
            gameVariables = value;
            CallOnGameVariablesChange();
        }
    }

    private RuntimeVariables gameVariables;

    void CallOnGameVariablesChange()
    {
        if (OnGameVariablesChange != null)
        {
            OnGameVariablesChange(this, EventArgs.Empty);
        }
    }
    

    IEnumerator Start()
    {
        Instance = this;

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        // Waiting Time.deltaTime seconds puts sign-in roughly one frame after the platform is
        // activated.
        yield return new WaitForSeconds(Time.deltaTime);

        SocialLogin();
    }

    public void SocialLogin()
    {
        // The sign-in result is ignored. Every reporting and UI path checks
        // Social.localUser.authenticated itself, so a failed login only turns those calls into
        // no-ops.
        Social.localUser.Authenticate((bool success) => {});
    }

    public void ShowAchievementsUI()
    {
        // Does nothing when the user is not signed in; the leaderboard method below follows the
        // same rule.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void ShowLeaderboardUI()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine. Gracz.Instance and DailyTasksManager.Instance have to exist
    /// by its end. The order matters: variables come first because GameTimer reads them at once,
    /// the list is built before the merge, and the subscriptions come last, so no handler sees a
    /// null list or null variables.
    /// </summary>
    public IEnumerator Setup()
    {
        isSetupInProgress = true;

        // wczytaj zmienne runtime
        if (GameData.GameVariables == null)
        {
            // With no saved variables, a fresh set is started and stamped with today's date.
            GameVariables = new RuntimeVariables();
            GameVariables.CurrentDay = DateTime.Today;
        }
        else
        {
             GameVariables = GameData.GameVariables;
             // Loaded variables are checked against the date before the timer or any handler uses
             // them.
             GameVariables.CheckDate();
        }

        // utworzenie listy achiwmentow
        CreateAchievementsList();

        // polacz z achiwmentami z poprzedniej sesji
        if (GameData.AchievementsList != null)
        {
            // Merges saved flags by ID. For each new entry the first saved entry with the same ID
            // supplies isCompleted. Entries missing from the save stay incomplete, and saved IDs
            // no longer built are dropped. Setting j to Count ends the inner loop at the first
            // match.
            for (int i = 0; i < AchievementsList.Count; i++)
            {
                for (int j = 0; j < GameData.AchievementsList.Count; j++)
                {
                    if (AchievementsList[i].AchievementID.Equals(GameData.AchievementsList[j].AchievementID))
                    {
                        AchievementsList[i].isCompleted = GameData.AchievementsList[j].isCompleted;
                        j = GameData.AchievementsList.Count;
                    }
                }
                
                // Yields one frame per entry, so with a save present the merge spreads over as
                // many frames as the list has entries, 65 as built.
                yield return null;
            }
        }

        yield return new WaitForSeconds(Time.deltaTime);

        // GameTimer restarts itself after each wait, so this single start keeps it ticking.
        StartCoroutine(GameTimer());

        //Subscribe2Events
        Gracz.Instance.OnGameWinned += OnGameWinned;
        Gracz.Instance.OnDiamondChange += DiamondChange;
        Gracz.Instance.OnLuckyChange += LuckyChange;
        Gracz.Instance.OnLevelChange += SlotsUnlockChange;
        Gracz.Instance.OnBetPlayed += OnBetPlayed;
        Gracz.Instance.OnFortuneWheelSpined += OnWheelOfFortuneSpined;
        Gracz.Instance.OnTreasureChestOpened += OnTreasureChestOpened;
        Gracz.Instance.OnSafeOpened += OnSafeOpened;

        DailyTasksManager.Instance.SetupFromAchievementManager();

        isSetupInProgress = false;

    }//Setup

    /// <summary>
    /// Removes the handlers added in Setup. It skips the removal when Gracz.Instance is null.
    /// </summary>
    void OnDisable()
    {
        if (Gracz.Instance == null)
            return;

        Gracz.Instance.OnGameWinned -= OnGameWinned;
        Gracz.Instance.OnDiamondChange -= DiamondChange;
        Gracz.Instance.OnLuckyChange -= LuckyChange;
        Gracz.Instance.OnLevelChange -= SlotsUnlockChange;
        Gracz.Instance.OnBetPlayed -= OnBetPlayed;
        Gracz.Instance.OnFortuneWheelSpined -= OnWheelOfFortuneSpined;
        Gracz.Instance.OnTreasureChestOpened -= OnTreasureChestOpened;
        Gracz.Instance.OnSafeOpened -= OnSafeOpened;
    }

    /// <summary>
    /// Runs one tick at once, then another every 60 seconds by starting a fresh copy of itself
    /// after the wait. Each tick adds time to the counter of the current scene, with Menu feeding
    /// the general game time, then raises the change event and tests the time achievements.
    /// </summary>
    IEnumerator GameTimer()
    {

        switch (mSceneType)
        {
            case Achievement.SceneType.Menu:
                GameVariables.AddGameTime();
                break;
            case Achievement.SceneType.Slots:
                GameVariables.AddSlotsTime();
                break;
            case Achievement.SceneType.BJ:
                GameVariables.AddBJTime();
                break;
            case Achievement.SceneType.Poker:
                GameVariables.AddPokerTime();
                break;
            case Achievement.SceneType.Bingo:
                GameVariables.AddBingoTime();
                break;
        }

        CallOnGameVariablesChange();

        CheckGameTimeAchievements();

        yield return new WaitForSeconds(60f);

        StartCoroutine(GameTimer());

    }




    void CheckGameTimeAchievements()
    {
        // Among these classes only GameTimeAchiv sets the GameTime type, which makes the cast
        // below hold.
        GameTimeAchiv timeAchievement = null;
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].isCompleted)
                continue;

            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.GameTime)
            {
                timeAchievement = (GameTimeAchiv)AchievementsList[i];
                // Each entry is matched to the total for its own game, and MainCasino entries read
                // GameTimeTotal. For example, the Slots entry with 30 reports once SlotsTimeTotal
                // is 30 or more. GameTimeAchiv overrides only the int overload, so these totals
                // must stay ints: a float argument would bind to the empty base overload.
                switch (timeAchievement.GameType)
                {
                    case Achievement.SceneType.MainCasino:
                        timeAchievement.CheckAchivement(GameVariables.GameTimeTotal);
                        break;
                    case Achievement.SceneType.Slots:
                        timeAchievement.CheckAchivement(GameVariables.SlotsTimeTotal);
                        break;
                    case Achievement.SceneType.BJ:
                        timeAchievement.CheckAchivement(GameVariables.BlackJackTimeTotal);
                        break;
                    case Achievement.SceneType.Poker:
                        timeAchievement.CheckAchivement(GameVariables.PokerTimeTotal);
                        break;
                    case Achievement.SceneType.Bingo:
                        timeAchievement.CheckAchivement(GameVariables.BingoTimeTotal);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Called for each bet. It bumps the current scene's counter, then reads that scene's total,
    /// SpinsTotal for slots. While the total is below 3 after the increment, it reports the scene's
    /// one-shot. Completed entries are skipped, so repeated calls only retry until a report
    /// succeeds.
    /// </summary>
    void HandleGameCounters()
    {
        switch (mSceneType)
        {
            case Achievement.SceneType.Slots:
                GameVariables.AddSlotsGames();
                if (GameVariables.SpinsTotal < 3)
                {
                    ReportOneShootAchievement("CgkI8Jq8md8EEAIQAQ");
                }
                break;
            case Achievement.SceneType.BJ:
                GameVariables.AddBJGames();
                if (GameVariables.BlackJackGamesTotal < 3)
                {
                    ReportOneShootAchievement("CgkI8Jq8md8EEAIQAg");
                }
                break;
            case Achievement.SceneType.Poker:
                GameVariables.AddPokerGames();
                if (GameVariables.PokerGamesTotal < 3)
                {
                    ReportOneShootAchievement("CgkI8Jq8md8EEAIQAw");
                }
                break;
            case Achievement.SceneType.Bingo:
                GameVariables.AddBingoGames();
                if (GameVariables.BingoGamesTotal < 3)
                {
                    ReportOneShootAchievement("CgkI8Jq8md8EEAIQBA");
                }
                break;
        }
        CallOnGameVariablesChange();
    }


    /// <summary>
    /// Find returns the first entry with this ID or null, so an unknown ID does nothing. The cast
    /// throws InvalidCastException if the ID belongs to an entry that is not a OneShootAchiv. After
    /// completion a call costs only the lookup.
    /// </summary>
    public void ReportOneShootAchievement(string achievementID)
    {
        OneShootAchiv achievement = (OneShootAchiv)AchievementsList.Find(x => x.AchievementID.Equals(achievementID));

        if (achievement != null && !achievement.isCompleted)
        {
            achievement.CheckAchivement();
        }

    }

    /// <summary>
    /// Gives the hand rank to each incomplete PokerWinType entry. Only an entry whose rank constant
    /// equals winType reports.
    /// </summary>
    public void CheckPokerWinType(int winType)
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.PokerWinType && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement(winType);
            }
        }
    }

    /// <summary>
    /// Runs on Gracz's OnLevelChange event. Each incomplete entry asks Gracz whether its own slot
    /// scene is unlocked, so several can report in one call.
    /// </summary>
    void CheckSlotsUnlockAchievement()
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.UnlockSlots && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement();
            }
        }
    }

    /// <summary>
    /// BetAchiv matches by equality, so a bet of 1000 reports only the 1000 entry and a bet of 1500
    /// reports none.
    /// </summary>
    public void CheckBetAchivement(int bet)
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.Bet && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement(bet);
            }
        }
    }

    /// <summary>
    /// Diamond entries compare with &gt;=, so a total of 25 reports both the 10 and the 20 entries
    /// in one call.
    /// </summary>
    public void CheckDiamondTotalAchivement(float diamond)
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.WinDiamondsTotal && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement(diamond);
            }
        }
    }

    /// <summary>
    /// Receives a single win. A win of 60000 reports the 1000, 10000 and 50000 entries together.
    /// </summary>
    public void CheckWinAchivement(float win)
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.WinBalanceCurrent && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement(win);
            }
        }
    }

    /// <summary>
    /// Receives the running total, so every call tests each incomplete total entry against the
    /// whole sum so far.
    /// </summary>
    public void CheckWinTotalAchivement(float win)
    {
        for (int i = 0; i < AchievementsList.Count; i++)
        {
            if (AchievementsList[i].mAchievementType == Achievement.AchievementTypes.WinBalanceTotal && !AchievementsList[i].isCompleted)
            {
                AchievementsList[i].CheckAchivement(win);
            }
        }
    }

    /// <summary>
    /// Each bet event both tests the bet-size entries with the current bet and counts a play for
    /// the current scene.
    /// </summary>
    private void OnBetPlayed(object sender, EventArgs e)
    {
        CheckBetAchivement(Gracz.Instance.CurrentBet);
        HandleGameCounters();

    }

    private void OnGameWinned(object sender, EventArgs e)
    {

        // The win is added before the tests below, so the total test already includes it.
        GameVariables.WinnedBalanceTotal += Gracz.Instance.CurrentWin;
        GameVariables.WinnedBalanceCurrentDay += Gracz.Instance.CurrentWin;

        CallOnGameVariablesChange();

        // These tests mirror the lowest thresholds in CreateAchievementsList: 1000 for a single
        // win and 10000 for the total. Lowering those needs these changed too. A win of 5000 on a
        // total of 8000 gives 13000, which reports the 1000 single and the 10000 total entries; a
        // small win that takes the total past 10000 reports the total entry alone.
        if (Gracz.Instance.CurrentWin >= 1000)
            CheckWinAchivement(Gracz.Instance.CurrentWin);

        if (GameVariables.WinnedBalanceTotal < 10000)
            return;

        CheckWinTotalAchivement(GameVariables.WinnedBalanceTotal);

    }
    /// <summary>
    /// Unity calls this after a scene loads. The active scene name is compared with the Settings
    /// constants. A scene matching none of them leaves mSceneType unchanged, so time and plays keep
    /// going to the previous game. MainCasino and None are never set here.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {

        if (SceneManager.GetActiveScene().name.Equals(Settings.MENU_SCENE))
        {
            mSceneType = Achievement.SceneType.Menu;
        }
        else if (SceneManager.GetActiveScene().name.Equals(Settings.SCENE_SLOTS))
        {
            mSceneType = Achievement.SceneType.Slots;

        }
        else if (SceneManager.GetActiveScene().name.Equals(Settings.SCENE_BLACK_JACK))
        {
            mSceneType = Achievement.SceneType.BJ;

        }
        else if (SceneManager.GetActiveScene().name.Equals(Settings.SCENE_POKER))
        {
            mSceneType = Achievement.SceneType.Poker;

        }
        else if (SceneManager.GetActiveScene().name.Equals(Settings.SCENE_BINGO))
        {
            mSceneType = Achievement.SceneType.Bingo;
        }
    }

    private void DiamondChange(object sender, ValueEventArgs e)
    {
        // Only increases count. The change is e.AddValue minus e.PreviousValue, so going from 10
        // to 15 adds 5, while a drop gives a negative value and is skipped.
        float add = e.AddValue - e.PreviousValue;

        if (add > 0)
        {
            GameVariables.AddDiamond(add);
        }
        CallOnGameVariablesChange();

        // The total is tested on every event, even when nothing was added.
        CheckDiamondTotalAchivement(GameVariables.DiamondsTotal);

    }

    private void LuckyChange(object sender, ValueEventArgs e)
    {
        // Uses the same positive-change rule as DiamondChange.
        float add = e.AddValue - e.PreviousValue;
        if (add > 0)
        {
            GameVariables.AddLucky(add);
        }

        CallOnGameVariablesChange();
        
        // Once LuckyTotal is above 0, every later event retries this one-shot until it is
        // completed.
        if (GameVariables.LuckyTotal > 0)
        {
            ReportOneShootAchievement("CgkI8Jq8md8EEAIQQg");
        }
    }

    private void SlotsUnlockChange(object sender, EventArgs e)
    {
        CheckSlotsUnlockAchievement();
    }

    private void OnWheelOfFortuneSpined(object sender, EventArgs e)
    {
        // The counter is raised before the test, so the one-shot is reported while the total after
        // this use stays under 3. The chest and safe handlers below follow the same pattern.
        GameVariables.AddWheelOfFortuneSpins();

        CallOnGameVariablesChange();
        if (GameVariables.WheelOfFortuneTotalUse < 3)
        {
            ReportOneShootAchievement("CgkI8Jq8md8EEAIQBQ");
        }
        
    }

    private void OnTreasureChestOpened(object sender, EventArgs e)
    {
        GameVariables.AddTreasureChestOpened();

        CallOnGameVariablesChange();

        if (GameVariables.TreasureChestTotalUse < 3)
        {
            ReportOneShootAchievement("CgkI8Jq8md8EEAIQBg");
        }
        
    }

    private void OnSafeOpened(object sender, EventArgs e)
    {
        GameVariables.AddSafeOpened();

        CallOnGameVariablesChange();

        if (GameVariables.SafeTotalUse < 3)
        {
            ReportOneShootAchievement("CgkI8Jq8md8EEAIQBw");
        }
        
    }

    /// <summary>
    /// Builds a fresh list on every call, so completion flags must be restored afterwards, as Setup
    /// does. IDs must be unique, because both the merge and Find stop at the first match.
    /// </summary>
    void CreateAchievementsList()
    {
        // tworzymy wszystkie achievementy
        AchievementsList = new List<Achievement>();

        // Bet entries need an exact bet, so each value here only completes if a game can place
        // exactly that bet.
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQCA", 200));                //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQCQ", 1000));               //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQCg", 10000));               //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQCw", 50000));               //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQDA", 100000));               //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQDQ", 250000));               //BET
        AchievementsList.Add(new BetAchiv("CgkI8Jq8md8EEAIQDg", 500000));               //BET

        // false marks single-win entries, tested through CheckWinAchivement with the current win.
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQDw", 1000, false));        //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQEA", 10000, false));        //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQEQ", 50000, false));        //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQEg", 100000, false));        //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQEw", 250000, false));        //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQFA", 500000, false));        //WINN

        // true marks running-total entries, tested through CheckWinTotalAchivement.
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQFQ", 10000, true));         //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQFg", 50000, true));         //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQFw", 100000, true));         //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQGA", 250000, true));         //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQGQ", 500000, true));         //WINN
        AchievementsList.Add(new WinAchiv("CgkI8Jq8md8EEAIQGg", 1000000, true));        //WINN

        AchievementsList.Add(new DiamondAchiv("CgkI8Jq8md8EEAIQGw", 10));             //DIAMON
        AchievementsList.Add(new DiamondAchiv("CgkI8Jq8md8EEAIQHA", 20));             //DIAMON
        AchievementsList.Add(new DiamondAchiv("CgkI8Jq8md8EEAIQHQ", 50));             //DIAMON
        AchievementsList.Add(new DiamondAchiv("CgkI8Jq8md8EEAIQHg", 100));             //DIAMON

        // Each entry stores a slot scene name that UnlockSlotsAchiv passes to
        // Gracz.checkSlotsUnlocked.
        AchievementsList.Add(new UnlockSlotsAchiv("CgkI8Jq8md8EEAIQOw", Settings.SCENE_EGIPT_SLOTS));     //SLOTS UNLOCK
        AchievementsList.Add(new UnlockSlotsAchiv("CgkI8Jq8md8EEAIQPA", Settings.SCENE_WESTERN_SLOTS));     //SLOTS UNLOCK
        AchievementsList.Add(new UnlockSlotsAchiv("CgkI8Jq8md8EEAIQPQ", Settings.SCENE_GREECE_SLOTS));     //SLOTS UNLOCK
        AchievementsList.Add(new UnlockSlotsAchiv("CgkI8Jq8md8EEAIQPg", Settings.SCENE_ZODIAC_SLOTS));     //SLOTS UNLOCK
        AchievementsList.Add(new UnlockSlotsAchiv("CgkI8Jq8md8EEAIQPw", Settings.SCENE_FRUIT_SLOTS));     //SLOTS UNLOCK

        // Each rank constant is compared for equality with the value passed to CheckPokerWinType.
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQMg", RanksChecker.ROYAL_FLUSH));     //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQMw", RanksChecker.STRAIGHT_FLUSH));  //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQNA", RanksChecker.FOUR_OF_A_KIND));  //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQNQ", RanksChecker.FULL_HOUSE));      //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQNg", RanksChecker.FLUSH));           //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQNw", RanksChecker.STRAIGHT));        //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQOA", RanksChecker.THREE_OF_A_KIND));  //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQOQ", RanksChecker.TWO_PAIRS));        //POKER
        AchievementsList.Add(new PokerWinTypeAchiv("CgkI8Jq8md8EEAIQOg", RanksChecker.JACKS_OR_BETTER));  //POKER

        // The scene type picks the total that CheckGameTimeAchievements hands over, and each
        // threshold is compared with >=.
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQHw", Achievement.SceneType.Slots, 10));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQIA", Achievement.SceneType.Slots, 30));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQIQ", Achievement.SceneType.BJ, 10));       //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQIg", Achievement.SceneType.BJ, 30));       //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQIw", Achievement.SceneType.Poker, 10));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQJA", Achievement.SceneType.Poker, 30));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQJQ", Achievement.SceneType.Bingo, 10));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQJg", Achievement.SceneType.Bingo, 30));    //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQJw", Achievement.SceneType.MainCasino, 30));   //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQKA", Achievement.SceneType.MainCasino, 60));   //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQKQ", Achievement.SceneType.MainCasino, 120));  //TIME
        AchievementsList.Add(new GameTimeAchiv("CgkI8Jq8md8EEAIQKg", Achievement.SceneType.MainCasino, 300));  //TIME

        // These have no test of their own and complete on the first successful report. They are
        // reported by ID through ReportOneShootAchievement, so the string used by a handler must
        // match the one added here exactly.
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQAQ")); //SLOT
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQAg")); //21
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQAw")); //POKER
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQBA")); //BINGO

        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQBQ")); //Fortune
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQBg")); //Chest
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQBw")); //Safes

        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQKw")); //boost1Day
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQLA")); //boost3Day
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQLQ")); //boostStack
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQLg")); //Jackpot
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQLw"));   //MEGAJACKPOT

        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQMQ"));    //POKER ROYAL FLUSH
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQQA"));    //5000 Diamonds
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQQQ"));    //50xBet
        AchievementsList.Add(new OneShootAchiv("CgkI8Jq8md8EEAIQQg"));    //Lucky Event

    }
}
