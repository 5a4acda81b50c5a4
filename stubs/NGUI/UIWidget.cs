// Stand-in for NGUI (outside library): UIRect and UIWidget, the base of every NGUI drawable.
// Nothing is drawn; a widget keeps its size, colour, alpha and depth as given.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    // NGUI keeps a widget at least 2 x 2 pixels.
    const int MinSize = 2;

    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;
    int mDepth;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value < MinSize ? MinSize : value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value < MinSize ? MinSize : value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Width divided by height.</summary>
    public float aspectRatio
    {
        get { return mHeight == 0 ? 0f : (float)mWidth / mHeight; }
    }
}
