/*
 * Fills the switch with 18 skin tones at Start, ordered from light to dark, and shows the first
 * one.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinColorSwitch : ColorSwitch {
	
	// Use this for initialization
	void Start () {
		// After the first four entries, the red channel falls by 15 per entry, from 240 down to
		// 45.
		this.colorList = new List<Color>(){
			new Color32(255,229,200,255),
			new Color32(255,218,190,255),
			new Color32(255,206,180,255),
			new Color32(255,195,170,255),
			new Color32(240,184,160,255),
			new Color32(225,172,150,255),
			new Color32(210,161,140,255),
			new Color32(195,149,130,255),
			new Color32(180,138,120,255),
			new Color32(165,126,110,255),
			new Color32(150,114,100,255),
			new Color32(135,103,90,255),
			new Color32(120,92,80,255),
			new Color32(105,80,70,255),
			new Color32(90,69,60,255),
			new Color32(75,57,50,255),
			new Color32(60,46,40,255),
			new Color32(45,34,30,255)
		};

		this.mColor = colorList[0];
	}
}
