// Stand-in for NGUI (outside library): UIButton. A click comes as the Unity message OnClick
// (the host's `click NAME` sends it to the object); an enabled button then runs its onClick
// list once. The sprite names of its states go to the UISprite of its tweenTarget (by default
// its own object): normalSprite shows while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    enum State { Normal, Disabled }

    /// <summary>The button whose onClick list is running, else null.</summary>
    public static UIButton current;

    public GameObject tweenTarget;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    bool mIsEnabled = true;
    State mState = State.Normal;
    string mNormalSprite;
    string mHoverSprite;
    string mPressedSprite;
    Color mDefaultColor = Color.white;
    bool mDefaultColorSet;

    UIWidget TargetWidget
    {
        get
        {
            GameObject go = tweenTarget != null ? tweenTarget : gameObject;
            return go == null ? null : go.GetComponent<UIWidget>();
        }
    }

    UISprite TargetSprite { get { return TargetWidget as UISprite; } }

    /// <summary>False when the component is off or the button was disabled; a disabled button ignores clicks.</summary>
    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            if (mIsEnabled == value) return;
            mIsEnabled = value;
            SetState(value ? State.Normal : State.Disabled);
        }
    }

    /// <summary>Sprite name of the normal state (by default the sprite's own); shown at once when the button shows its normal sprite.</summary>
    public string normalSprite
    {
        get
        {
            if (mNormalSprite == null)
            {
                UISprite sp = TargetSprite;
                if (sp != null) return sp.spriteName;
            }
            return mNormalSprite;
        }
        set
        {
            UISprite sp = TargetSprite;
            bool showingNormal = sp != null && (mNormalSprite == null || sp.spriteName == mNormalSprite);
            mNormalSprite = value;
            if (sp != null && !string.IsNullOrEmpty(value) && (mState == State.Normal || showingNormal))
                sp.spriteName = value;
        }
    }

    /// <summary>Sprite names of the hover and pressed states (kept; no hover or press here).</summary>
    public string hoverSprite
    {
        get { return mHoverSprite; }
        set { mHoverSprite = value; }
    }

    public string pressedSprite
    {
        get { return mPressedSprite; }
        set { mPressedSprite = value; }
    }

    /// <summary>The widget colour of the normal state.</summary>
    public Color defaultColor
    {
        get
        {
            if (!mDefaultColorSet)
            {
                UIWidget w = TargetWidget;
                if (w != null) return w.color;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mDefaultColorSet = true;
            UIWidget w = TargetWidget;
            if (w != null && mState == State.Normal) w.color = value;
        }
    }

    void SetState(State newState)
    {
        if (mState == newState) return;
        if (mState == State.Normal && mNormalSprite == null)
        {
            UISprite sp = TargetSprite;
            if (sp != null) mNormalSprite = sp.spriteName;
        }
        mState = newState;
        if (newState == State.Normal)
        {
            UISprite sp = TargetSprite;
            if (sp != null && !string.IsNullOrEmpty(mNormalSprite)) sp.spriteName = mNormalSprite;
        }
    }

    /// <summary>Unity message sent on a click: an enabled button runs its onClick list once.</summary>
    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}
