using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// RequireComponent makes Unity add both image effects whenever this script is attached, including
/// in edit mode.
/// </summary>
[RequireComponent (typeof (ScreenSpaceAmbientOcclusion))]
[RequireComponent(typeof(ContrastEnhance))]
[ExecuteInEditMode]
public class AddCameraEffectsForMovie : MonoBehaviour {

    Camera mCamera;
    ScreenSpaceAmbientOcclusion ssao;
    ContrastEnhance contrastEnhance;


	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
        

	}
}
