/*
 * Win achievement whose constructor flag picks the single-win or the total type. Either way it
 * reports when the amount passed in reaches NeedToWin, for example 60000 against a threshold of
 * 50000.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WinAchiv : Achievement
{
   public float NeedToWin;

    public WinAchiv(string _achivID, float _win, bool isTotal) : base(_achivID)
    {
        NeedToWin = _win;
        if (!isTotal)
        {
            mAchievementType = AchievementTypes.WinBalanceCurrent;
        }
        else
        {
            mAchievementType = AchievementTypes.WinBalanceTotal;
        }
    }

	public override void CheckAchivement(float _win)
    {
        if (_win >= NeedToWin)
        {
            ReportAchievement();
        }
    }

}
