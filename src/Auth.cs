/*
 * Keeps the signed-in Parse user and the local Gracz singleton in step. CommitPlayer copies player
 * fields up and saves them, LoadPlayer copies them back down, and the CommitBonus methods stamp a
 * bonus date from server time before committing. Parse calls finish in task continuations, and
 * most of their follow-up work is placed on messageQueue instead of being run there. Process hands
 * that queue its turn, so queued callbacks wait until something calls Process. GetServerTime
 * reports failure by passing DateTime.MinValue, which each CommitBonus method checks, and
 * subclasses supply Authenticate.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

public abstract class Auth {
    private int saveCounter;
    /// <summary>
    /// Protected so subclasses can signal how Authenticate ended; GetServerTime also calls the
    /// no-connection callback here.
    /// </summary>
    protected Action connectedCallback;
    protected Action noConnectionCallback;
    protected Action errorCreatingUserCallback;
    protected MessageQueue messageQueue = new MessageQueue();

	public Auth(Action conClb, Action noConClb, Action errorCreatingUserClb) {
        connectedCallback = conClb;
        noConnectionCallback = noConClb;
        errorCreatingUserCallback = errorCreatingUserClb;
	}

    public abstract void Authenticate();

    public void CommitBonus1(Action clb)
    {
        // DateTime.MinValue means the server call failed, so the delay is counted from the
        // device's UTC clock instead. With a delay of 60 minutes and a server time of 12:00, the
        // stored bonus time is 13:00.
        getServerTime((DateTime time) => {
            DateTime bonusTime;
            if (DateTime.Compare(time, DateTime.MinValue) == 0)
                bonusTime = DateTime.UtcNow.AddMinutes(Settings.BONUS1_DELAY);
            else
                bonusTime = time.AddMinutes(Settings.BONUS1_DELAY);

            // The date is set before CommitPlayer because that method copies dateFortuneBonus into
            // the bonus1 field it saves.
            Singleton<Gracz>.Instance.dateFortuneBonus = bonusTime;
            CommitPlayer(true);
            clb();
        });
    }

    public void CommitBonus2(Action clb)
    {
        getServerTime((DateTime time) => {
            DateTime bonusTime;
            if (DateTime.Compare(time, DateTime.MinValue) == 0)
                bonusTime = DateTime.UtcNow.AddMinutes(Settings.BONUS2_DELAY);
            else
                bonusTime = time.AddMinutes(Settings.BONUS2_DELAY);

            Singleton<Gracz>.Instance.dateSafeBonus = bonusTime;
            CommitPlayer(true);
            clb();
        });
    }

    public void CommitBonus3(Action clb)
    {
        getServerTime((DateTime time) => {
            DateTime bonusTime;
            if (DateTime.Compare(time, DateTime.MinValue) == 0)
                bonusTime = DateTime.UtcNow.AddMinutes(Settings.BONUS3_DELAY);
            else
                bonusTime = time.AddMinutes(Settings.BONUS3_DELAY);

            Singleton<Gracz>.Instance.dateChestBonus = bonusTime;
            CommitPlayer(true);
            clb();
        });
    }

    /// <summary>
    /// Copies each tracked Gracz field onto the current Parse user under the key names LoadPlayer
    /// reads back, then starts an asynchronous save; the method returns before the save finishes
    /// and reports no result to the caller.
    /// </summary>
    public void CommitPlayer(bool immediately)
    {
        ParseUser.CurrentUser["balance"] = Singleton<Gracz>.Instance.Balance;
        ParseUser.CurrentUser["diamond"] = Singleton<Gracz>.Instance.Diamond;
        ParseUser.CurrentUser["points"] = Singleton<Gracz>.Instance.Points;
        ParseUser.CurrentUser["level"] = Singleton<Gracz>.Instance.Level;
        ParseUser.CurrentUser["levelCap"] = Singleton<Gracz>.Instance.PointCap;
        ParseUser.CurrentUser["bonus1"] = Singleton<Gracz>.Instance.dateFortuneBonus;
        ParseUser.CurrentUser["bonus2"] = Singleton<Gracz>.Instance.dateSafeBonus;
        ParseUser.CurrentUser["bonus3"] = Singleton<Gracz>.Instance.dateChestBonus;
        ParseUser.CurrentUser["unlocked_slots"] = Singleton<Gracz>.Instance.unlocked_slots;

        ParseUser.CurrentUser.SaveAsync().ContinueWith((Task t) => {
            // A failed or cancelled save only logs, and that log goes through the queue; the
            // success message is logged straight from the continuation.
            if (t.IsFaulted || t.IsCanceled)
            {
                messageQueue.Enqueue(() => {
                    Debug.Log("Network error saving local");
                });
                return;
            }
            Debug.Log("Player data saved");
        });
    }

    public void loadPlayer(Action<ParseUser> loadPlayerClb)
    {
        LoadPlayer(loadPlayerClb);
    }

    public void getServerTime(Action<DateTime> clb)
    {
        GetServerTime(clb);
    }

    protected void GetServerTime(Action<DateTime> clb)
    {
        Debug.Log("Getting server time");
        // The cloud function takes no parameters, hence the empty dictionary.
        ParseCloud.CallFunctionAsync<DateTime>("server_time", new Dictionary<string, object>()).ContinueWith((Task<DateTime> t) => {
            if (t.IsFaulted || t.IsCanceled)
            {
                messageQueue.Enqueue(() => {
                    Debug.Log("NoConnection in GetServerTime");
                    // On failure the caller still gets its callback, after noConnectionCallback,
                    // with DateTime.MinValue as the marker for no server time.
                    noConnectionCallback();
                    clb(DateTime.MinValue);
                });
                return;
            }
            messageQueue.Enqueue(() => {
                Debug.Log("Got server time");
                clb(t.Result);
            });
        });
    }

    public void SendFeedback(string text)
    {
        ParseObject feedback = new ParseObject("FeedbackObj");
        feedback["text"] = text;
        feedback.SaveAsync().ContinueWith((Task t) => {
            if (t.IsFaulted || t.IsCanceled)
                Debug.Log("send feedback failed");
            else
                Debug.Log("send feedback ok");
        });
    }

    protected void LoadPlayer(Action<ParseUser> loadPlayerClb)
    {
        Debug.Log("Loading player");
        // The fields are read inside a queued action, so Gracz changes, the toast hides and
        // loadPlayerClb runs only when the queue is processed; the type arguments must match what
        // SetUserData and CommitPlayer stored.
        messageQueue.Enqueue(() => {
            Gracz.Instance.Balance = ParseUser.CurrentUser.Get<float>("balance");
            Gracz.Instance.Diamond = ParseUser.CurrentUser.Get<float>("diamond");
            Gracz.Instance.Level = ParseUser.CurrentUser.Get<int>("level");
            Gracz.Instance.Points = ParseUser.CurrentUser.Get<int>("points");
            Gracz.Instance.PointCap = ParseUser.CurrentUser.Get<int>("levelCap");
            Gracz.Instance.dateFortuneBonus = ParseUser.CurrentUser.Get<DateTime>("bonus1");
            Gracz.Instance.dateSafeBonus = ParseUser.CurrentUser.Get<DateTime>("bonus2");
            Gracz.Instance.dateChestBonus = ParseUser.CurrentUser.Get<DateTime>("bonus3");
            Gracz.Instance.unlocked_slots = ParseUser.CurrentUser.Get<string>("unlocked_slots");
            Toast.Instance.Hide();
            loadPlayerClb(ParseUser.CurrentUser);
        });
        // Queued after the load, so the installation is tied to the user once the player data has
        // been applied.
        messageQueue.Enqueue(() => {
            ParseInstallation.CurrentInstallation["user"] = ParseUser.CurrentUser;
            ParseInstallation.CurrentInstallation.SaveAsync();
        });
    }

    public void Process()
    {
        messageQueue.Process();
    }

    protected void SetUserData(ParseUser user, DateTime time)
    {
        // Bonus dates start two days before the given time; with time at 12:00, all three bonuses
        // read 12:00 two days earlier.
        time = time.AddDays(-2);
        user["balance"] = 1000;
        user["diamond"] = 1;
        user["points"] = 0;
        user["level"] = 1;
        user["levelCap"] = 1000;
        user["bonus1"] = time;
        user["bonus2"] = time;
        user["bonus3"] = time;
        user["come_back"] = false;
        user["unlocked_slots"] = Settings.FIRST_SLOTS_UNLOCKED;
    }
}
