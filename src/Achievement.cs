/*
 * Base record for one platform achievement: an ID, a completion flag and a type tag that the
 * manager filters on. Each subclass overrides one CheckAchivement overload with its own test and
 * calls ReportAchievement when the test passes; the other overloads do nothing.
 */
using UnityEngine;
using System;


[System.Serializable]
public class Achievement
{
    
    public string AchievementID = string.Empty;
    
    public bool isCompleted;

    public enum AchievementTypes { None, OneShoot, Bet, WinBalanceCurrent, WinBalanceTotal, WinDiamondsTotal, UnlockSlots, PokerWinType, GameTime }
    public AchievementTypes mAchievementType;

    public enum SceneType { None, Menu, Slots, BJ, Poker, Bingo, MainCasino }

    public Achievement(string _achivID)
    {
        AchievementID = _achivID;
    }

    public virtual void ReportAchievement()
    {
        // When the user is not signed in nothing happens and isCompleted stays false, so later
        // checks try the report again.
        if (Social.localUser.authenticated)
        {
            Social.ReportProgress(AchievementID, 100f, (bool success) =>
                {
                    // The flag follows the platform callback, so a failed report also leaves the
                    // entry open for another try.
                    isCompleted = success;
                });
        }

    }

    public virtual void CheckAchivement()
    {
    }

    public virtual void CheckAchivement(int i)
    {

    }

    public virtual void CheckAchivement(float f)
    {
    }

    public virtual void CheckAchivement(SceneType st, int i)
    {
    }


}
