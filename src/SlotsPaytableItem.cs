/*
 * One pay-table row holds an image and four labels for 2 to 5 matching symbols. The int setters
 * store base values that Refresh multiplies by the bet factor; the string setters only write label
 * text.
 */
using UnityEngine;

public class SlotsPaytableItem : MonoBehaviour {
	public UILabel Label5x;
	public UILabel Label4x;
	public UILabel Label3x;
	public UILabel Label2x;
	public UISprite Image;

	private int x2;
	private int x3;
	private int x4;
	private int x5;
	
	public void SetImage(string value)
	{
		Image.spriteName = value;
	}
	
	public void SetValuesx2(int value)
	{
		x2 = value;
		// A zero value hides the 2-of-a-kind label, and Refresh keeps it hidden because it skips
		// x2 when it is not above 0.
		if(value == 0)
		{
			Label2x.gameObject.SetActive(false);
			return;
		}
		Label2x.text = value+string.Empty;
	}
	
	public void SetValuesx3(int value)
	{
		x3 = value;
		Label3x.text = value+string.Empty;
	}
	
	public void SetValuesx4(int value)
	{
		x4 = value;
		Label4x.text = value+string.Empty;
	}
	
	public void SetValuesx5(int value)
	{
		x5 = value;
		Label5x.text = value+string.Empty;
	}
	
	public void SetValuesx2(string value)
	{
		// An empty string also hides the 2-of-a-kind label.
		if(value.Length ==0)
		{
			Label2x.gameObject.SetActive(false);
			return;
		}
		
		Label2x.text = value+string.Empty;
	}
	
	public void SetValuesx3(string value)
	{
		Label3x.text = value;
	}
	
	public void SetValuesx4(string value)
	{
		Label4x.text = value;
	}
	
	public void SetValuesx5(string value)
	{
		Label5x.text = value;
	}

	public void Refresh(int modif)
	{
		if(x2>0)
			Label2x.text = x2*modif+string.Empty;
		
		Label3x.text = x3*modif+string.Empty;
		Label4x.text = x4*modif+string.Empty;
		Label5x.text = x5*modif+string.Empty;
	}
}
