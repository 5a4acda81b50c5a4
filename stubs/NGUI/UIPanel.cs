// Stand-in for NGUI (outside library): UIPanel, UIRoot and UIAtlas. A panel keeps its alpha and
// clip height as given; the root marks the top of an NGUI hierarchy; an atlas keeps its
// material and an optional replacement atlas.
using UnityEngine;

public class UIPanel : UIRect
{
    float mAlpha = 1f;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }

    /// <summary>Height of the clip region (the stand-in keeps what the scene sets).</summary>
    public float height = 100f;
}

public class UIRoot : MonoBehaviour
{
}

public class UIAtlas : MonoBehaviour
{
    UIAtlas mReplacement;
    Material mMaterial;

    public Material spriteMaterial
    {
        get { return mReplacement != null ? mReplacement.spriteMaterial : mMaterial; }
        set
        {
            if (mReplacement != null) mReplacement.spriteMaterial = value;
            else mMaterial = value;
        }
    }

    /// <summary>When set, this atlas stands for the replacement.</summary>
    public UIAtlas replacement
    {
        get { return mReplacement; }
        set
        {
            UIAtlas rep = value;
            if (rep == this) rep = null;
            mReplacement = rep;
        }
    }
}
