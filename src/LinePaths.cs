/*
 * Holds the fixed table of 50 pay lines for a five-reel, three-row grid and a matching table of
 * display colors. Both tables are looked up by the same zero-based line index. Each line is a list
 * of five positions, one per reel from left to right, giving the row the line passes through on
 * that reel. Callers get the line count, then fetch a line's positions and its color by index. The
 * pay line display paints its sprite grid from these two lookups. Both tables are built once by
 * static field initializers on first use and are only read afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static, so every caller shares one copy of the tables; there is no instance state and nothing to
/// set up before the first call.
/// </summary>
public static class LinePaths {
	static List<Color> colors = new List<Color>() {
		new Color (0.137254909f, 0.509803951f, 0.552941203f), new Color (0.658823549f, 0.7411765f, 0.219607845f), new Color (0.4117647f, 0.0117647061f, 0.45882353f), new Color (0.79607844f, 0.258823544f, 0.623529434f), new Color (0.0117647061f, 0.145098042f, 0.305882365f),
		new Color (0.29411766f, 0.49803922f, 0.32156864f), new Color (1f, 0.19607843f, 0.21960784f), new Color (0.5882353f, 0.9098039f, 0.7372549f), new Color (0.24705882f, 0.8666667f, 0.3019608f), new Color (0.99607843f, 0.37254903f, 0.333333343f),
		new Color (0.8f, 1f, 0.4f), new Color (0.5019608f, 1f, 0.0f), new Color (0.0f, 1f, 1f), new Color (0.0f, 0.5019608f, 1f), new Color (0.0f, 0.0f, 1f),
		new Color (0.2823529f, 0.49019608f, 0.227450982f), new Color (0.18431373f, 0.7490196f, 0.44313726f), new Color (0.5882353f, 0.9098039f, 0.7372549f), new Color (0.44313726f, 0.5019608f, 0.7254902f), new Color (0.654902f, 0.14901961f, 0.03137255f),
		new Color (0.11372549f, 0.47058824f, 0.4627451f), new Color (0.027450981f, 0.11764706f, 0.13333334f), new Color (0.945098043f, 0.6f, 0.243137255f), new Color (0.75686276f, 0.529411793f, 0.909803987f), new Color (0.10980392f, 0.4f, 0.13725491f),
		new Color (0.956862748f, 0.36862746f, 0.211764708f), new Color (1f, 0.21960784f, 0.392156869f), new Color (0.5176471f, 0.8627451f, 0.7764706f), new Color (1f, 0.9098039f, 0.0f), new Color (0.0f, 1f, 0.5176471f),
		new Color (0.4f, 1f, 1f), new Color (0.4f, 0.8f, 1f), new Color (0.4f, 0.4f, 1f), new Color (1f, 0.8f, 0.4f), new Color (1f, 0.4f, 1f),
		new Color (0.5019608f, 0.0f, 1f), new Color (0.5019608f, 0.0f, 0.2509804f), new Color (0.2509804f, 0.0f, 0.5019608f), new Color (0.0f, 0.2509804f, 0.5019608f), new Color (0.0f, 0.5019608f, 0.5019608f),
		new Color (0.5019608f, 0.2509804f, 0.0f), new Color (0.4f, 1f, 0.8f), new Color (0.913725495f, 0.5647059f, 0.8980392f), new Color (0.784313738f, 0.5647059f, 0.623529434f), new Color (0.09803922f, 0.64705884f, 0.623529434f),
		new Color (0.2509804f, 0.88235295f, 0.337254912f), new Color (0.0f, 0.8f, 0.623529434f), new Color (1f, 0.09019608f, 0.9529412f), new Color (0.741176486f, 0.0f, 1f), new Color (0.772549033f, 0.9098039f, 0.050980393f), new Color (0.0f, 0.69803923f, 0.7921569f)
	
	};

	static List<List<ReelPosition>> positions = new List<List<ReelPosition>> {
		//Line 0
		new List<ReelPosition> {
			// The constructor takes the column first and the row second, so (0, 1) is reel 0,
			// middle row. Swapping the arguments would move a line off its reels. It would also
			// turn columns 3 and 4 into rows, beyond the three-row grid that PayLinesFill indexes.
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 1)
		},
		//Line 1
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 0),
			new ReelPosition (2, 0),
			new ReelPosition (3, 0),
			new ReelPosition (4, 0)
		},
		//Line 2
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 2),
			new ReelPosition (3, 2),
			new ReelPosition (4, 2)
		},
		//Line 3
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 4
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 5
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 1),
			new ReelPosition (3, 0),
			new ReelPosition (4, 0)
		},
		//Line 6
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 0),
			new ReelPosition (2, 1),
			new ReelPosition (3, 2),
			new ReelPosition (4, 2)
		},
		//Line 7
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 1),
			new ReelPosition (3, 0),
			new ReelPosition (4, 1)
		},
		//Line 8
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 0),
			new ReelPosition (2, 1),
			new ReelPosition (3, 2),
			new ReelPosition (4, 1)
		},
		//Line 9
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 10
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 11
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 12
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 0),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 13
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 14
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 15
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 0),
			new ReelPosition (2, 0),
			new ReelPosition (3, 0),
			new ReelPosition (4, 1)
		},
		//Line 16
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 2),
			new ReelPosition (3, 2),
			new ReelPosition (4, 1)
		},
		//Line 17
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 18
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 19
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 20
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 21
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 1)
		},
		//Line 22
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 1)
		},
		//Line 23
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 0),
			new ReelPosition (2, 2),
			new ReelPosition (3, 0),
			new ReelPosition (4, 0)
		},
		//Line 24
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 2)
		},
		//Line 25
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 0),
			new ReelPosition (2, 2),
			new ReelPosition (3, 0),
			new ReelPosition (4, 2)
		},
		//Line 26
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 0),
			new ReelPosition (2, 1),
			new ReelPosition (3, 0),
			new ReelPosition (4, 1)
		},
		//Line 27
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 1)
		},
		//Line 28
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 0),
			new ReelPosition (2, 1),
			new ReelPosition (3, 1),
			new ReelPosition (4, 1)
		},
		//Line 29
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 1),
			new ReelPosition (2, 1),
			new ReelPosition (3, 0),
			new ReelPosition (4, 0)
		},
		//Line 30
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 0),
			new ReelPosition (4, 0)
		},
		//Line 31
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 0),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 32
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 33
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 2),
			new ReelPosition (4, 2)
		},
		//Line 34
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 2),
			new ReelPosition (2, 1),
			new ReelPosition (3, 0),
			new ReelPosition (4, 2)
		},
		//Line 35
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 0),
			new ReelPosition (2, 1),
			new ReelPosition (3, 2),
			new ReelPosition (4, 0)
		},
		//Line 36
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 2),
			new ReelPosition (3, 0),
			new ReelPosition (4, 1)
		},
		//Line 37
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 0),
			new ReelPosition (2, 2),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 38
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 0)
		},
		//Line 39
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 0)
		},
		//Line 40
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 0)
		},
		//Line 41
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 42
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 1)
		},
		//Line 43
		new List<ReelPosition> {
			new ReelPosition (0, 2),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 1)
		},
		//Line 44
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 1),
			new ReelPosition (3, 2),
			new ReelPosition (4, 1)
		},
		//Line 45
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 2),
			new ReelPosition (4, 2)
		},
		//Line 46
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 47
		new List<ReelPosition> {
			new ReelPosition (0, 0),
			new ReelPosition (1, 1),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		},
		//Line 48
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 0)
		},
		//Line 49
		new List<ReelPosition> {
			new ReelPosition (0, 1),
			new ReelPosition (1, 2),
			new ReelPosition (2, 0),
			new ReelPosition (3, 1),
			new ReelPosition (4, 2)
		}
	};


	/// <summary>
	/// Returns the stored list itself, not a copy, because List is a reference type. Anything a
	/// caller adds, removes or reorders in it changes that line for every later caller, including
	/// the display and any payout code that reads it. An index outside 0 to GetLinesCount() minus
	/// one makes the List indexer throw ArgumentOutOfRangeException rather than return null.
	/// </summary>
	public static List<ReelPosition> GetLine(int index) {
		return positions[index];
	}

	/// <summary>
	/// Counts the positions table, not the colors table, so a loop from 0 to this value minus one
	/// stays within the lines that exist and also has a color for each. With the table as written,
	/// it returns 50.
	/// </summary>
	public static int GetLinesCount() {
		return positions.Count;
	}

	public static Color GetLineColor(int index) {
		return colors[index];
	}
}
