/*
 * Time achievement tied to one scene type. The manager passes the matching time total, and this
 * reports once the total reaches GameTimeToAchive.
 */
using UnityEngine;

[System.Serializable]
public class GameTimeAchiv : Achievement
{
    public SceneType GameType;
    public int GameTimeToAchive;

    public GameTimeAchiv(string _achievementID, SceneType gameType, int gameTimeToAchive) : base(_achievementID)
    {
        GameType = gameType;
        GameTimeToAchive = gameTimeToAchive;
        mAchievementType = AchievementTypes.GameTime;
    }

    /// <summary>
    /// Only this int overload is overridden, so a float argument falls through to the empty base
    /// overload.
    /// </summary>
    public override void CheckAchivement(int gameTime)
    {
        if (gameTime >= GameTimeToAchive)
        {
            ReportAchievement();
        } 
    }

}
