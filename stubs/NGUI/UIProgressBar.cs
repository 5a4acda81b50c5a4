// Stand-in for NGUI (outside library): UIProgressBar (a value from 0 to 1) and UIPopupList (a
// chosen string; a new value runs its onChange list).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;

    /// <summary>Kept between 0 and 1.</summary>
    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UIPopupList : MonoBehaviour
{
    // The list whose onChange is running, else null.
    static UIPopupList current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value) return;
            mValue = value;
            if (current == null)
            {
                current = this;
                try { EventDelegate.Execute(onChange); }
                finally { current = null; }
            }
        }
    }
}
