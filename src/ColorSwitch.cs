/*
 * Cycles through colorList in either direction, wrapping at both ends. Assigning mColor updates
 * the preview sprite and raises onColorChange, and colorList must not be empty when stepping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ColorSwitch : MonoBehaviour {
	public UISprite colorPreview;
	
	public List<Color> colorList = new List<Color>();
	public EventHandler<ColorEventArgs> onColorChange;

	private int colorIdx;
	private Color col;

	public Color mColor {
		set {
			col = value;
			colorPreview.color = col;

            if (onColorChange != null)
            {
                onColorChange(this, new ColorEventArgs(col));
            }
		}

		get {
			return col;
		}
	}

	public class ColorEventArgs : EventArgs {
		public ColorEventArgs(Color color) {
			this.color = color;
		}
		public Color color { get; set; }
	}
	
	public void NextItem() {
		this.colorIdx++;
		// With three colours, stepping from index 2 wraps to 0; PreviousItem mirrors this, going
		// from 0 to 2.
		if(this.colorIdx >= this.colorList.Count)
			this.colorIdx = 0;
		
		mColor = this.colorList[colorIdx];
	}
	
	public void PreviousItem() {
		this.colorIdx--;
		if(this.colorIdx < 0)
			this.colorIdx = this.colorList.Count-1;
		
		mColor = this.colorList[colorIdx];
	}
}
