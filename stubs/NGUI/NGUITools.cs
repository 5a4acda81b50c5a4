// Stand-in for NGUI (outside library): NGUITools (child creation, activation) and NGUIMath
// (screen to UI pixel conversion).
using UnityEngine;

public static class NGUITools
{
    /// <summary>Instantiates prefab as a child of parent with a reset local transform.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.SetParent(parent.transform, false);
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

public static class NGUIMath
{
    /// <summary>
    /// Converts a screen position (pixels from the bottom-left corner) to UI pixels in the space
    /// of relativeTo's parent. With no camera drawing here, the UI is taken to fill the screen
    /// one pixel to one unit with its origin at the screen centre, so the result is the offset
    /// from the centre, brought into the parent's space through the transforms.
    /// </summary>
    public static Vector2 ScreenToParentPixels(Vector2 pos, Transform relativeTo)
    {
        Vector3 p = new Vector3(pos.x - Screen.width * 0.5f, pos.y - Screen.height * 0.5f, 0f);
        if (relativeTo != null && relativeTo.parent != null)
            p = relativeTo.parent.InverseTransformPoint(p);
        return new Vector2(p.x, p.y);
    }
}
