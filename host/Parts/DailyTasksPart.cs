// The daily tasks panel prefab that DailyTasksManager instantiates: DailyTasksUi with its nine rows
// (a UIButton and a DailyTasksListItem each) under the panel it toggles, and the panel's close button.
using UnityEngine;

namespace Host
{
    public static class DailyTasksPart
    {
        public const string PrefabName = "DailyTasksUi";

        /// <summary>Builds and registers the prefab (not in any scene); the kept DailyTasksManager's DailyTasksUiPrefab.</summary>
        public static GameObject UiPrefab()
        {
            return Engine.RegisterAsset(PrefabName, () =>
            {
                var root = Make.Obj(PrefabName);
                var ui = root.AddComponent<DailyTasksUi>();
                // Saved active: BasicSetup toggles the GuiItems once, so a new panel starts hidden.
                var panel = Make.Obj("DailyTasksPanel", root);
                Make.Label("DailyTasksTitle", panel, "Daily tasks");
                ui.items = new DailyTasksListItem[9];
                for (int i = 0; i < 9; i++)
                {
                    var row = Make.Obj("DailyTask" + i, panel);
                    row.AddComponent<UIButton>();
                    var item = row.AddComponent<DailyTasksListItem>();
                    item.Checkmark = Make.Sprite("Checkmark", row, "checkmark");
                    item.Checkmark.enabled = false;
                    item.Title = Make.Label("Title", row);
                    item.SubTitle = Make.Label("SubTitle", row);
                    item.ClaimContainer = Make.Sprite("ClaimContainer", row, "claim");
                    item.ClaimRewardLabel = Make.Label("ClaimRewardLabel", item.ClaimContainer.gameObject);
                    ui.items[i] = item;
                }
                Make.Button("DailyTasksCloseButton", panel, ui.SwitchGuiItemsCloseButton, "Close");
                ui.GuiItems = new[] { panel };
                return root;
            });
        }
    }
}
