/*
 * Extends the base menu's 3D/VR switch to also turn the Cardboard camera's VR mode and the
 * StereoController head's position and rotation tracking off for 3D and on for VR.
 */
using UnityEngine;

public class InGameMenu : Menu
{
	public Cardboard CardboardCamera;

	Quaternion orgRotation = Quaternion.identity;

	override public void enable3D(){
		orgRotation = CardboardCamera.transform.rotation;

		base.enable3D();
		CardboardCamera.VRModeEnabled = false;
		

		StereoController head = Camera.main.GetComponent<StereoController>();
		// Tracking is only switched off when the main camera carries a StereoController.
		if(head!=null)
		{
			head.Head.trackPosition = false;
			head.Head.trackRotation = false;
		}
	}
	
	override public void enableVR(){
		orgRotation = CardboardCamera.transform.rotation;
		// Sets the x Euler angle to zero and keeps y and z, so VR starts with no pitch carried
		// over from 3D.
		CardboardCamera.transform.rotation = Quaternion.Euler(new Vector3(0, orgRotation.eulerAngles.y,orgRotation.eulerAngles.z));
		base.enableVR();
		CardboardCamera.VRModeEnabled = true;

		Camera.main.GetComponent<StereoController>().Head.trackPosition = true;
		Camera.main.GetComponent<StereoController>().Head.trackRotation = true;
	}
}
