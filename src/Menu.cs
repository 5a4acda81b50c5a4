/*
 * Base for menus that show one of two GameObject sets, 3D or VR, with the gaze input module
 * enabled only in VR. Awake chooses the set from the player singleton's Is3Dmode flag, and
 * subclasses override enable3D and enableVR and call the base methods to swap the objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	public GameObject[] objects_3d;
	public GameObject[] objects_vr;
	public GazeInputModule gazeInputModule;

	void Start(){
		GameAnalitics.CurrentMode = GameAnalitics.GameMode.None;
		GameAnalitics.LogSceneLoad (SceneManager.GetActiveScene ().name);
	}

	void Awake(){
		if (Singleton<Gracz>.Instance.Is3Dmode)
			enable3D();
		else
			enableVR();
	}

	virtual public void enable3D(){
		// Everything is hidden first, so only the chosen set ends up active.
		disableAll();
		if(gazeInputModule!=null)
			gazeInputModule.enabled=false;
		foreach(GameObject s in objects_3d){
			s.SetActive(true);
		}
	}
	virtual public void enableVR(){
		disableAll();
		if(gazeInputModule!=null)
			gazeInputModule.enabled=true;
		foreach(GameObject s in objects_vr){
			s.SetActive(true);
		}
	}
	virtual public void disableAll(){
		if(gazeInputModule!=null)
			gazeInputModule.enabled=false;
		foreach(GameObject s in objects_3d){
			s.SetActive(false);
		}
		foreach(GameObject s in objects_vr){
			s.SetActive(false);
		}
	}
}
