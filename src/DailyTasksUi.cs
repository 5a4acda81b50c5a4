/*
 * Holds the task list items and toggles the GuiItems active states together; SwitchGuiItems
 * reports whether the first entry ended up active.
 */
using UnityEngine;

public class DailyTasksUi : MonoBehaviour
{
	public DailyTasksListItem[] items;
	public GameObject[] GuiItems;

	public bool SwitchGuiItems()
	{
		SwitchGuiItemsCloseButton();

		return GuiItems[0].activeSelf;
	}

	public void SwitchGuiItemsCloseButton()
	{
		for(int i=0;i<GuiItems.Length;i++)
		{
			GuiItems[i].SetActive(!GuiItems[i].activeSelf);
		}
	}
}
