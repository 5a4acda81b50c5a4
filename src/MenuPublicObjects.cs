/*
 * Holds the scene references for bonus UI: progress bars, win labels, and each bonus's title and
 * countdown labels. Each helper picks the 3D or VR variant from Gracz.Instance.Is3Dmode, so both
 * variants must be assigned for the mode in use.
 */
using UnityEngine;

public class MenuPublicObjects : MonoBehaviour
{
		private static MenuPublicObjects instance;

		public GameObject progressBar3D;
		public GameObject progressBarVR;
	
		public GameObject BonusWinLabel3D;
		public GameObject BonusWinLabelVR;

	
		public UILabel SafeTitle; 
		public UILabel SafeCountdown; 

		public UILabel DailyTitle;
		public UILabel DailyCountdown;

		public UILabel WheelTitle;
		public UILabel WheelCountdown;

		public static MenuPublicObjects Instance {
			get{ 
				// Found on first access on the object named Scripts and then cached. If the cached
				// component is destroyed, Unity's null comparison makes it search again.
				if (instance == null) {
						instance = GameObject.Find ("Scripts").GetComponent<MenuPublicObjects> ();
				}
				return instance;
			}
		}

		/// <summary>
		/// Both overloads forward to BonusWinLabel.showWinLabel. Bonuses pass amounts as floats and
		/// messages as strings.
		/// </summary>
		public void SetBonusWinLabel (string val)
		{
			if (Gracz.Instance.Is3Dmode) {
				BonusWinLabel3D.GetComponent<BonusWinLabel> ().showWinLabel (val);
			} else {
				BonusWinLabelVR.GetComponent<BonusWinLabel> ().showWinLabel (val);
			}
		}
	
		public void SetBonusWinLabel (float val)
		{

				if (Gracz.Instance.Is3Dmode) {
						BonusWinLabel3D.GetComponent<BonusWinLabel> ().showWinLabel (val);
				} else {
						BonusWinLabelVR.GetComponent<BonusWinLabel> ().showWinLabel (val);


				}
		}

		public void ToggleProgress (bool val)
		{
				if (Gracz.Instance.Is3Dmode) {
						progressBar3D.SetActive (val);
				} else {
						progressBarVR.SetActive (val);
				}
		}

		public void ToggleBonusLabel (bool val)
		{
				if (Gracz.Instance.Is3Dmode) {
						BonusWinLabel3D.SetActive (val);
				} else {
						BonusWinLabelVR.SetActive (val);
				}
		}
}
