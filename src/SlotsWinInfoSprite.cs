/*
 * Shows the win banners that SlotsGameController waits on. Each show method flips one banner
 * object, waits 2 s and flips it back.
 */
using UnityEngine;
using System.Collections;

public class SlotsWinInfoSprite : MonoBehaviour {

	public GameObject wall;
	public GameObject five;
	public GameObject big;
	public GameObject mega;
	public GameObject free;
	
	public IEnumerator showWall()
	{
		toggleActive(wall);
		yield return new WaitForSeconds(2f);
		toggleActive(wall);
	}
	
	public IEnumerator showFiveOfAKind()
	{
		toggleActive(five);
		yield return new WaitForSeconds(2f);
		toggleActive(five);
	}
	
	public IEnumerator showBigWin()
	{
		toggleActive(big);
		yield return new WaitForSeconds(2f);
		toggleActive(big);
	}
	
	public IEnumerator showMegaWin()
	{
		toggleActive(mega);
		yield return new WaitForSeconds(2f);
		toggleActive(mega);
	}
	
	public IEnumerator showFreeSpins()
	{
		toggleActive(free);
		yield return new WaitForSeconds(2f);
		toggleActive(free);
	}
	
	
	/// <summary>
	/// Because this toggles rather than sets the state, a banner must start inactive to be shown
	/// for the 2 s and then hidden.
	/// </summary>
	private void toggleActive(GameObject go)
	{
		go.SetActive(!go.activeSelf);
	}
}
