/*
 * After the load, opens the buy dialog in 3D mode or shows a 3D-only message otherwise.
 * StartLoading skips the availability checks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class MenuCashier : MenuBonus  {

	public override void StartLoading ()
	{
		StartCoroutine ("LoadItem");
	}
	
	public override IEnumerator nextStep ()
	{
		if (Gracz.Instance.Is3Dmode) {
			TopPanel.Instance.BuyButtonClick ();
		} else {
			MenuPublicObjects.Instance.SetBonusWinLabel (Strings.AVAIBLE_ONLY_IN_3D);
		}
		yield break;
	}
}
