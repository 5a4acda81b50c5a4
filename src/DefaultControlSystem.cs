/*
 * Reads the stored control-system choice from PlayerPrefs at Start and exposes it through the
 * static Instance. A stored value of 0 means 3D.
 */
using UnityEngine;
 
public class DefaultControlSystem : MonoBehaviour {
 
	public static DefaultControlSystem Instance;
 
	private int defaultControlSystem;
 
	private static readonly string prefKey = "defaultcontrolsystemkey";
 
	// Use this for initialization
	void Start () {
		Instance = this;
		defaultControlSystem=PlayerPrefs.GetInt(prefKey,0);
	}
 
	public bool is3DGame()
	{
		if (defaultControlSystem == 0) {
			return true;
		}
		return false;
	}
 
}
