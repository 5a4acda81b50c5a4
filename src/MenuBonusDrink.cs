/*
 * Buys a lucky bonus with diamonds. StartLoading skips the availability checks. After the load,
 * nextStep charges mPrice and adds a percentage to LuckyCount.
 */
using UnityEngine;
using System.Collections;

public class MenuBonusDrink : MenuBonus {
	
	public float mPrice;
	
	public override void StartLoading ()
	{
		StartCoroutine ("LoadItem");
	}
	
	public override IEnumerator nextStep ()
	{
		// A price of zero or below does nothing.
		if (mPrice <= 0) {
			yield break;
		}
		if (Gracz.Instance.Diamond < mPrice) {
			if (Gracz.Instance.Is3Dmode) {
				TopPanel.Instance.ShowNoFoundsDialog ();
				
			} else {
				MenuPublicObjects.Instance.SetBonusWinLabel (string.Format ("No founds"));
			}
			yield break;
		}
		
		Gracz.Instance.Diamond -= mPrice;
		
		float winPercent = 0;
		// A price of exactly 30 gives 15 and exactly 20 gives 10. Any other positive price gives
		// 5.
		if (mPrice == 30) {
			winPercent = 15;
		} else if (mPrice == 20) {
			winPercent = 10;
		} else {
			winPercent = 5;
		}
		
		Gracz.Instance.LuckyCount += winPercent;
		
		MenuPublicObjects.Instance.SetBonusWinLabel (string.Format ("You get {0}% lucky bonus", winPercent));
		
		Gracz.Instance.CommitToCloud (false);
	}
}
