/*
 * Diamond-total achievement that reports when the running total passed in reaches
 * DiamondsToAchive, so a total of 50 completes the 10, 20 and 50 entries together.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DiamondAchiv : Achievement
{
   public float DiamondsToAchive;

    public DiamondAchiv(string _achievementID, float diamonds)
        : base(_achievementID)
    {
        DiamondsToAchive = diamonds;
        mAchievementType = AchievementTypes.WinDiamondsTotal;
    }

	public override void CheckAchivement(float diamonds)
    {
        if (diamonds >= DiamondsToAchive)
        {
            ReportAchievement();
        }
    }
}
