/*
 * Turns pointer events on a menu object into MenuController preload requests. In 3D mode a press
 * starts a preload at the press position. Otherwise hovering starts the VR preload toward the
 * object's position. Releasing or leaving cancels in either mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Menu3DItem : MonoBehaviour,IPointerUpHandler,IPointerDownHandler,IPointerEnterHandler,IPointerExitHandler 
{	
	public MenuEvents.EventName myEventName;
	
	public void OnPointerDown (PointerEventData eventData)
	{
		if(Gracz.Instance.Is3Dmode)
		{
			MenuController.instance.PreloadGame(this.gameObject.tag,eventData.pressPosition,myEventName);
		}
	}
	
	public void OnPointerUp (PointerEventData eventData)
	{	
		
		// Release and exit check for a controller before cancelling, while press and enter call it
		// directly.
		if(MenuController.instance!=null)
		{
			MenuController.instance.CancelPreload();
		}
	}
	
	public void OnPointerEnter (PointerEventData eventData)
	{
		if(!Gracz.Instance.Is3Dmode)
		{
			MenuController.instance.PreloadGameVR(this.gameObject.tag,myEventName,this.gameObject.transform.position);
		}
		if(!Gracz.Instance.Is3Dmode)
		{
			Debug.Log(this.gameObject.name);
		}
	}
	
	public void OnPointerExit (PointerEventData eventData)
	{
		if(MenuController.instance!=null)
		{
			MenuController.instance.CancelPreload();
		}
	}
}
