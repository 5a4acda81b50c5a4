/*
 * Gives scene-wide access to the loading bars and the VR bonus-win label. The instance is found by
 * the object name SlotsPublicObjects on first use and cached.
 */
using UnityEngine;
using System.Collections;

public class SlotsPublicObjects : MonoBehaviour {

	private static SlotsPublicObjects instance = null;
	public GameObject loadingBar;
	public GameObject loadingBarVR;

	public UILabel BonusWinLabelVR;

	public static SlotsPublicObjects Instance{
		get{
			if(SlotsPublicObjects.instance==null)
			{
				instance = GameObject.Find("SlotsPublicObjects").GetComponent<SlotsPublicObjects>();
			}
			return instance;
		}
	}

	public GameObject getLoadingBar()
	{
		// Is3Dmode true returns loadingBar; otherwise loadingBarVR is returned.
		if(Gracz.Instance.Is3Dmode)
		{
			return loadingBar;
		}else
			return loadingBarVR;
	}

	public void ShowBonusWinLabelVR(string txt)
	{
		BonusWinLabelVR.enabled = true;
		BonusWinLabelVR.text = txt;
		// turnOffDelay hides the label again after 2 s.
		StartCoroutine(turnOffDelay());
	}

	private IEnumerator turnOffDelay()
	{
		yield return new WaitForSeconds(2.000f);
		BonusWinLabelVR.enabled = false;
	}
}
