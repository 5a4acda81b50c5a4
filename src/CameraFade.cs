/*
 * Fades a black UI Image from opaque to clear over two seconds at start, with iTween calling fade
 * by name to set each alpha.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {

	private UnityEngine.UI.Image img;
	private Color color;


	// Use this for initialization
	void Start () {
		img = gameObject.GetComponent<UnityEngine.UI.Image> ();
		
		color = new Color(0f,0f,0f,1);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f , "to", 0f , "time", 2f, "onupdate", "fade", "easetype", iTween.EaseType.easeInExpo));

	}
	
	void fade(float val)
	{
		color = new Color(0f,0f,0f,val);
		img.color = color;
	}

	// Update is called once per frame
	void Update () {	
	}
}
