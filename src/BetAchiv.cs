/*
 * Bet achievement that reports only when a placed bet exactly equals BetToAchive; a larger bet
 * does not count.
 */
using UnityEngine;
using System;



[System.Serializable]
public class BetAchiv : Achievement
{
    public int BetToAchive;

    public BetAchiv(string _achievementID, int bet) : base(_achievementID) 
    {
        BetToAchive = bet;
        mAchievementType = AchievementTypes.Bet;
    }

    public override void CheckAchivement(int currenBet)
    {
        if (BetToAchive == currenBet)
        {
            ReportAchievement();
        }
    }
}
