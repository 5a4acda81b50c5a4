using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackJackSprite : MonoBehaviour {

	private float duration = 1.5f;
	
	/// <summary>
	/// Card sprite shown for duration seconds on each startAnimation.
	/// </summary>
	public GameObject spriteGO;									//sam obiek (sprite)	
    public TweenPosition[] tween;

	// Use this for initialization
	void Start () {
		spriteGO.SetActive (false);
        tween = spriteGO.GetComponents<TweenPosition>();
	}

	public void startAnimation(){
        // A display still running would hide the sprite before this one's duration is up.
        StopAllCoroutines();
        StartCoroutine(anim());
	}

    IEnumerator anim(){
        spriteGO.SetActive(true);
        yield return new WaitForSeconds(duration);
        spriteGO.SetActive(false);
    }
}
