/*
 * Poker hand achievement that reports when the rank value passed in equals PokerPoints; any other
 * hand, stronger or weaker, does not count.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PokerWinTypeAchiv : Achievement
{
   public int PokerPoints;

	public PokerWinTypeAchiv(string _achievementID, int pokerPoints) : base(_achievementID)
    {
        PokerPoints = pokerPoints;
        mAchievementType = AchievementTypes.PokerWinType;
    }

	public override void CheckAchivement(int points)
    {
        if (PokerPoints == points)
        {
            ReportAchievement();
        }
    }
}
