/*
 * Shows one pay line on a 3 by 5 grid of sprites. Setup gathers the sprites by row and column,
 * whitens every cell, then tints the line's five cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayLinesFill : MonoBehaviour {

	public UISprite [] TopLine;
	public UISprite [] MiddleLine;
	public UISprite [] BottomLine;

	private Color mColor;
	private List<ReelPosition> mPositions;
	
	public void Setup(int lineNumber) {
		mColor = LinePaths.GetLineColor(lineNumber);
		mPositions = LinePaths.GetLine(lineNumber);

		// TopLine, MiddleLine and BottomLine each need at least five sprites, or the copy loop
		// throws.
		UISprite [,] SpritesList = new UISprite[3, 5];
		for (int i = 0; i < 5; i++) {
			SpritesList[0, i] = TopLine[i];
			SpritesList[1, i] = MiddleLine[i];
			SpritesList[2, i] = BottomLine[i];
		}

		foreach (UISprite sprite in SpritesList) {
			sprite.color = Color.white;
		}

		foreach (ReelPosition pos in mPositions) {
			SpritesList[pos.Row, pos.Column].color = mColor;
		}
	}
}
