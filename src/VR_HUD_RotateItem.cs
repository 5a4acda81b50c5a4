/*
 * Turns this object a full circle about z every three seconds, looping linearly from enable.
 */
using UnityEngine;

public class VR_HUD_RotateItem : MonoBehaviour {
    void Start () {
	}

    void OnEnable()
    {
        iTween.RotateAdd(gameObject, iTween.Hash("z", 360f, "time", 3f, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
    }

	void Update () {
	}
}
