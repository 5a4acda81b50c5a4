/*
 * Singleton that runs a timed hold-to-activate for menu items. PreloadGame places the loading bar
 * at the press point and starts loadGame. PreloadGameVR starts moveTo, switchTo3D or loadGame,
 * depending on the event. Each coroutine fills its bar over Settings.LOAD_WAIT_TIME and then acts:
 * loadGame loads the scene from MenuEvents.SceneToLoad, moveTo moves the Player-tagged object, and
 * switchTo3D turns on 3D mode and reloads the scene. CancelPreload, called on release or exit,
 * hides the bars and stops all three coroutines by name. Stopping by name works because each one
 * is started by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour
{
		public static MenuController instance;
	    public GameObject loadingBar;
        public GameObject loadingBarVR;
		public Camera uiCamera;
		public Camera mainCamera;
	
		private float counter = 0f;

		private MenuEvents.EventName currentEventToLoad;
		private Vector3 moveToPos;

		void Awake ()
		{
				// Assigned in Awake so other components can reach it from their Start methods and
				// pointer handlers.
				instance = this;
		}

		// Use this for initialization
		void Start ()
		{
				loadingBar.GetComponent<UISprite> ().fillAmount = 0;
	            NGUITools.SetActive (loadingBar, false);
                if (loadingBarVR != null)
                    NGUITools.SetActive(loadingBarVR, false);
		}

		public void PreloadGame (string gameName, Vector3 screenPos, MenuEvents.EventName myEventName)
		{
                
                UIRoot mUIRoot = GameObject.Find("UI Root").GetComponent<UIRoot>();
				currentEventToLoad = myEventName;

				Vector3 pos = Vector3.zero ;
				// Converts the screen press point to pixel coordinates under UI Root, so the bar
				// appears where the user pressed.
				Vector2 pixelPos = NGUIMath.ScreenToParentPixels (new Vector2 (screenPos.x, screenPos.y), mUIRoot.transform);
				pos.x = pixelPos.x;
				pos.y = pixelPos.y;
				loadingBar.transform.localPosition = pos;
				NGUITools.SetActive (loadingBar, true);
				StartCoroutine ("loadGame");

		}

		public void PreloadGameVR (string gameName, MenuEvents.EventName myEventName, Vector3 moveToPosition)
		{
				if (myEventName == MenuEvents.EventName.MoveTo) {
						StartCoroutine ("moveTo");
						// moveTo reads moveToPos only after its fill loop has yielded, when
						// LOAD_WAIT_TIME is positive. So setting it after the start still takes
						// effect.
						moveToPos = moveToPosition;
						NGUITools.SetActive (loadingBarVR, true);

				} else if (myEventName == MenuEvents.EventName.VR3DSwitch) {
						NGUITools.SetActive (loadingBarVR, true);
						this.StartCoroutine ("switchTo3D");
				} else {
						currentEventToLoad = myEventName;
						NGUITools.SetActive (loadingBarVR, true);
						StartCoroutine ("loadGame");
				}
		}
	
	private IEnumerator switchTo3D() {
        float nowTime = 0;
        bool complete = false;
        while (nowTime < Settings.LOAD_WAIT_TIME)
        {
            float deltaT = Time.deltaTime;
            nowTime += deltaT;

            float percent = nowTime * 1;
            percent = percent / Settings.LOAD_WAIT_TIME;
            loadingBarVR.GetComponent<UISprite>().fillAmount = percent;

            yield return new WaitForSeconds(deltaT);

        }
		Gracz.Instance.Is3Dmode = true;
		Application.LoadLevel (Application.loadedLevel);

	}

		private IEnumerator moveTo ()
		{
				float nowTime = 0;
				bool complete = false;
				while (nowTime < Settings.LOAD_WAIT_TIME) {
						float deltaT = Time.deltaTime;
						nowTime += deltaT;
			
						float percent = nowTime * 1;
						percent = percent / Settings.LOAD_WAIT_TIME;
						loadingBarVR.GetComponent<UISprite> ().fillAmount = percent;

						Debug.Log ("loading VR" + percent);

						yield return new WaitForSeconds (deltaT);

				}

				GameObject player = GameObject.FindGameObjectWithTag ("Player");
				Debug.Log (player.name + "Should be name");
				// Moves only along x and z at a fixed speed, keeping the player's height.
				iTween.MoveTo (player, iTween.Hash ("x", moveToPos.x, "z", moveToPos.z, "speed", 5, "easetype", iTween.EaseType.linear));

		}




	
		private IEnumerator loadGame ()
		{

				float nowTime = 0;
				bool complete = false;
				while (nowTime < Settings.LOAD_WAIT_TIME) {
						float deltaT = Time.deltaTime;
						nowTime += deltaT;
			
						float percent = nowTime * 1;
						percent = percent / Settings.LOAD_WAIT_TIME;
						// The bar is full as the wait ends. The VR bar mirrors it when one is
						// assigned.
						loadingBar.GetComponent<UISprite> ().fillAmount = percent;
            

                        if (loadingBarVR != null)
                        {
                            loadingBarVR.GetComponent<UISprite>().fillAmount = percent;
                        }
			
						yield return new WaitForSeconds (deltaT);

				}

		string lvlName =  MenuEvents.SceneToLoad(currentEventToLoad);
		// None and unmapped events give null, so nothing is loaded for them.
		if (lvlName != null) {
		AsyncOperation asyncLoad = Application.LoadLevelAsync (lvlName);

			yield return asyncLoad;
		}
				
		}

		public void CancelPreload ()
		{
			currentEventToLoad = MenuEvents.EventName.None;
		if (loadingBar != null) {
			loadingBar.GetComponent<UISprite>().fillAmount = 0;
			NGUITools.SetActive(loadingBar, false);
		}

		if (loadingBarVR != null)
			        NGUITools.SetActive(loadingBarVR, false);
			// A move that moveTo has already handed to iTween is not stopped by this.
			StopCoroutine ("switchTo3D");		
			StopCoroutine ("loadGame");		
				StopCoroutine ("moveTo");
		}
}
