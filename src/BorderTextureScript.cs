using UnityEngine;
using System.Collections;

public class BorderTextureScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public bool onlyTex = false;

    /// <summary>
    /// Tints the texture and always forces depth 15, drawing it above widgets of lower depth.
    /// </summary>
    public void setMyColor(Color mColor) {
        GetComponent<UITexture>().color = mColor;
        GetComponent<UITexture>().depth = 15;

   }

    IEnumerator anim() {
        yield return null;
    }

	// Update is called once per frame
	void Update () {
		
	}
}
