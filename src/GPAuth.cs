/*
 * Unity component whose Start and Update do nothing.
 */
using UnityEngine;

public class GPAuth : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
