/*
 * Fills the switch with 23 fixed hair colours at Start and shows the first one.
 */
using System.Collections.Generic;
using UnityEngine;

public class HairColorSwitch : ColorSwitch {

	// Use this for initialization
	void Start () {
		this.colorList = new List<Color>(){
			new Color32(9,8,6,255),
			new Color32(11,34,43,255),
			new Color32(113,99,90,255),
			new Color32(183,166,158,255),
			new Color32(214,196,194,255),
			new Color32(202,191,177,255),
			new Color32(255,245,225,255),
			new Color32(230,206,168,255),
			new Color32(229,200,168,255),
			new Color32(222,188,153,255),
			new Color32(184,151,120,255),
			new Color32(165,107,70,255),
			new Color32(181,82,57,255),
			new Color32(141,74,67,255),
			new Color32(145,85,61,255),
			new Color32(83,61,50,255),
			new Color32(59,48,36,255),
			new Color32(85,72,56,255),
			new Color32(78,67,63,255),
			new Color32(80,68,68,255),
			new Color32(106,78,66,255),
			new Color32(167,133,106,255),
			new Color32(151,121,97,255)
		};

		// colorIdx is still 0 here, so the shown colour matches the index; assigning mColor also
		// raises onColorChange for any subscriber already attached.
		this.mColor = colorList[0];
	}
}
