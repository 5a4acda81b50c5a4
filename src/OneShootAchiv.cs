/*
 * Achievement with no condition of its own: any CheckAchivement() call reports it straight away.
 */
using UnityEngine;

[System.Serializable]
public class OneShootAchiv : Achievement
{
    public OneShootAchiv(string _achievementID)
        : base(_achievementID)
    {
        mAchievementType = AchievementTypes.OneShoot;
    }

    public override void CheckAchivement()
    {
        ReportAchievement();
    }

}
