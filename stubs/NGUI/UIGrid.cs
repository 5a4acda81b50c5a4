// Stand-in for NGUI (outside library): UIGrid and UITable, which lay out their children.
// Children keep their sibling order; Reposition sets their local positions.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive;
    /// <summary>When set, the grid repositions its children in its next Update.</summary>
    public bool repositionNow;

    /// <summary>The children to lay out, in sibling order (inactive ones left out when hideInactive).</summary>
    public List<Transform> GetChildList()
    {
        return ChildList(transform, hideInactive);
    }

    internal static List<Transform> ChildList(Transform t, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        }
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0;
        foreach (Transform child in list)
        {
            Vector3 p = child.localPosition;
            child.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, p.z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow) Reposition();
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Cells per row; 0 puts every child in one row.</summary>
    public int columns;
    public bool hideInactive = true;
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        return UIGrid.ChildList(transform, hideInactive);
    }

    /// <summary>Places the children downwards in rows and columns sized by their widgets.</summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int cols = columns > 0 ? columns : (list.Count > 0 ? list.Count : 1);
        int rows = (list.Count + cols - 1) / cols;
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            Vector2 size = SizeOf(list[i]);
            int c = i % cols, r = i / cols;
            if (size.x > colWidth[c]) colWidth[c] = size.x;
            if (size.y > rowHeight[r]) rowHeight[r] = size.y;
        }
        float top = 0f;
        for (int r = 0; r < rows; r++)
        {
            float left = 0f;
            for (int c = 0; c < cols; c++)
            {
                int i = r * cols + c;
                if (i >= list.Count) break;
                Vector2 size = SizeOf(list[i]);
                Vector3 p = list[i].localPosition;
                list[i].localPosition = new Vector3(left + size.x * 0.5f, -(top + size.y * 0.5f), p.z);
                left += colWidth[c];
            }
            top += rowHeight[r];
        }
    }

    static Vector2 SizeOf(Transform t)
    {
        UIWidget w = t.GetComponent<UIWidget>();
        if (w == null) return Vector2.zero;
        Vector3 s = t.localScale;
        return new Vector2(w.width * s.x, w.height * s.y);
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow) Reposition();
    }
}
