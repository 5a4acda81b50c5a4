// Stand-in for NGUI (outside library): UIBasicSprite and the sprite widgets UISprite, UITexture
// and UI2DSprite. A sprite is its sprite name (or sprite reference); nothing is drawn.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Flip { Nothing, Horizontally }

    float mFillAmount = 1f;

    public Flip flip = Flip.Nothing;

    /// <summary>How much of a filled sprite shows, 0 to 1.</summary>
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

public class UITexture : UIBasicSprite
{
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D;
}
