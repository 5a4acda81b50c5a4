/*
 * Base class for tappable menu items that fill a progress bar and then act. Press and release in
 * 3D mode, or enter and exit otherwise, call StartLoading and StopLoading. StartLoading runs
 * LoadItem only when bonusAvaible is set and BonusInProgress is clear. LoadItem waits for
 * WaitForLoad to fill the bar, then starts nextStep, which subclasses override with their payout
 * or action. startCountdown counts down to mDate and sets bonusAvaible once it reaches zero.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.EventSystems;
using Parse;

public class MenuBonus : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
		public MenuEvents.FeatureEventName mEventName;
		private Vector2 pressPos;

		public DateTime mDate;
		private DateTime nowTime;
		private TimeSpan timeSpan;

		public bool bonusAvaible;
		public bool imAmBoard;
		public bool BonusInProgress;

	
		public void OnPointerDown (PointerEventData eventData)
		{		
				if (Singleton<Gracz>.Instance.Is3Dmode) {
						pressPos = eventData.pressPosition;
						StartLoading ();
				}
		}
		
		public void OnPointerEnter (PointerEventData eventData)
		{
				if (!Singleton<Gracz>.Instance.Is3Dmode) {
						StartLoading ();
				}
		}

		public void OnPointerUp (PointerEventData eventData)
		{
				if (Singleton<Gracz>.Instance.Is3Dmode) {
						StopLoading ();
				}
		}
		
		public void OnPointerExit (PointerEventData eventData)
		{
				if (!Singleton<Gracz>.Instance.Is3Dmode) {
						StopLoading ();
				}
		}

		void OnDisable ()
		{
				StopCoroutine ("startCountdown");
				
		}

		public virtual IEnumerator startCountdown (UILabel titleLabel, UILabel countdownLabel, string title)
		{
				yield return new WaitForSeconds (Time.deltaTime);
				nowTime = System.DateTime.UtcNow;
				// mDate is compared with UtcNow, so it must hold a UTC time. A date already past
				// gives a negative span, the loop below is skipped and the bonus becomes available
				// at once.
				timeSpan = mDate.Subtract (nowTime);

				yield return new WaitForSeconds (1f);

				titleLabel.text = "Please Wait";

				while (timeSpan.TotalSeconds > 0) {
						countdownLabel.text = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
						// The span is reduced by one second per wait rather than re-read from the
						// clock. For example, 00:00:03 shows 3, 2 and 1, then finishes.
						timeSpan -= TimeSpan.FromSeconds (1);
						yield return new WaitForSeconds (1);
				}
				
				titleLabel.text = title;
				countdownLabel.text = "Tap and get free coins!";
				bonusAvaible = true;


		}

		public virtual void  StartLoading ()
		{
				if (BonusInProgress) {
						return;
				}
				if (bonusAvaible) {					
						StartCoroutine ("LoadItem");
				} else {
						MenuPublicObjects.Instance.SetBonusWinLabel ("Bonus not avaible yet");
				}
		}

		public virtual void  StopLoading ()
		{
				// This works by name because StartLoading starts LoadItem by name. A nextStep that
				// has already started is a separate coroutine and keeps running.
				StopCoroutine ("LoadItem");
				MenuPublicObjects.Instance.ToggleProgress (false);
		}

		public IEnumerator LoadItem ()
		{
				yield return StartCoroutine (WaitForLoad ());
				StartCoroutine (nextStep ());
		}

		public virtual IEnumerator nextStep ()
		{
				yield return new WaitForSeconds (Time.deltaTime);

		}

		public IEnumerator WaitForLoad ()
		{
				MenuPublicObjects.Instance.ToggleProgress (true);
			
				if (Singleton<Gracz>.Instance.Is3Dmode) {
						UIRoot mUIRoot = GameObject.Find ("UI Root").GetComponent<UIRoot> ();
						Vector3 pos = Vector3.zero;
						// Places the 3D bar at the press point saved in OnPointerDown, converted
						// to pixel coordinates under UI Root.
						Vector2 pixelPos = NGUIMath.ScreenToParentPixels (new Vector2 (pressPos.x, pressPos.y), mUIRoot.transform);
						pos.x = pixelPos.x;
						pos.y = pixelPos.y;
						MenuPublicObjects.Instance.progressBar3D.transform.localPosition = pos;
				}
		
				float nowTime = 0;
				bool complete = false;
				while (nowTime < Settings.LOAD_WAIT_TIME) {
						float deltaT = Time.deltaTime;
						nowTime += deltaT;

						float percent = nowTime * 1;
						// Fill is elapsed time divided by LOAD_WAIT_TIME. For example, with 2 s,
						// 0.5 s elapsed gives 0.25. The last frame can push the value slightly
						// past 1.
						percent = percent / Settings.LOAD_WAIT_TIME;
						if (MenuPublicObjects.Instance.progressBar3D != null) {
								MenuPublicObjects.Instance.progressBar3D.GetComponent<UISprite> ().fillAmount = percent;
						}
						if (MenuPublicObjects.Instance.progressBarVR != null) {
								MenuPublicObjects.Instance.progressBarVR.GetComponent<UISprite> ().fillAmount = percent;

						}



						yield return new WaitForSeconds (deltaT);

				}
		
		}
}
