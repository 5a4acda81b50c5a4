/*
 * Holds the UI widget references for one daily task row and has no logic.
 */
using UnityEngine;

public class DailyTasksListItem : MonoBehaviour
{
    public UISprite Checkmark;

    public UILabel Title;

    public UILabel SubTitle;

    public UIWidget ClaimContainer;

    public UILabel ClaimRewardLabel;
}
