/*
 * Slot-unlock achievement that asks the Gracz singleton on every check whether its slot scene is
 * unlocked, and reports when it is.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UnlockSlotsAchiv : Achievement
{
   public string SlotsSceneName;
	public UnlockSlotsAchiv(string _achievementID, string slotsName) : base(_achievementID)
    {
        SlotsSceneName = slotsName;
        mAchievementType = AchievementTypes.UnlockSlots;
    }

	public override void CheckAchivement()
    {
        if (Singleton<Gracz>.Instance.checkSlotsUnlocked(SlotsSceneName))
        {
            ReportAchievement();
        }
    }
}
