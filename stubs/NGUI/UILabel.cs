// Stand-in for NGUI (outside library): UILabel, a text widget. It keeps its text; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
