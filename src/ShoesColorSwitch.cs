/*
 * Fills the switch with 16 fixed shoe colours at Start and shows the first one, raising
 * onColorChange through mColor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShoesColorSwitch : ColorSwitch {
	
	// Use this for initialization
	void Start () {
		this.colorList = new List<Color>(){
			new Color32(157,198,216,255),
			new Color32(125,207,182,255),
			new Color32(0,178,202,255),
			new Color32(29,78,137,255),
			new Color32(210,178,154,255),
			new Color32(227,134,144,255),
			new Color32(246,146,86,255),
			new Color32(234,217,139,255),
			new Color32(150,82,81,255),
			new Color32(198,204,204,255),
			new Color32(125,161,191,255),
			new Color32(78,110,56,255),
			new Color32(127,128,64,255),
			new Color32(188,138,101,255),
			new Color32(136,134,136,255),
			new Color32(179,143,177,255)
		};

		// Relies on colorIdx still being 0, so later NextItem and PreviousItem steps start from
		// this colour.
		this.mColor = colorList[0];
	}
}
