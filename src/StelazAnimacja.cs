/*
 * Scrolls mMaterial's main texture vertically from offset 1 to 2 at one unit per second, then
 * pauses 2.5 s and repeats while enabled.
 */
using UnityEngine;
using System.Collections;

public class StelazAnimacja : MonoBehaviour
{

	public Material mMaterial;

	/// <summary>
	/// The offset is kept across disables, so re-enabling resumes mid-scroll.
	/// </summary>
	private float offset = 1;

	// Use this for initialization
	void OnEnable ()
	{
		StartCoroutine ("animacja");
	}

	void OnDisable ()
	{
		StopCoroutine ("animacja");
	}

	IEnumerator animacja ()
	{
		while (true) {
			while (offset <= 2) {
				mMaterial.SetTextureOffset ("_MainTex", new Vector2 (1, offset));
				offset += Time.deltaTime;
				yield return new WaitForSeconds (Time.deltaTime);
			}
			offset = 1;
			yield return new WaitForSeconds (2.5f);
		}

	}

}
