// Stand-in for NGUI's UIGrid: Reposition lays the (active) children out in rows or columns of
// cellWidth x cellHeight local units, starting at the grid's origin (top-left pivot), sorted as asked.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    /// <summary>
    /// NGUI's Sorting also has a Custom member; this stub has none.
    /// </summary>
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) Sort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) Sort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) Sort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    // stable, so equal keys keep their sibling order
    static void Sort(List<Transform> list, System.Comparison<Transform> cmp)
    {
        var keyed = new List<KeyValuePair<int, Transform>>();
        for (int i = 0; i < list.Count; i++) keyed.Add(new KeyValuePair<int, Transform>(i, list[i]));
        keyed.Sort((a, b) => { int c = cmp(a.Value, b.Value); return c != 0 ? c : a.Key.CompareTo(b.Key); });
        for (int i = 0; i < list.Count; i++) list[i] = keyed[i].Value;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0;
        for (int i = 0; i < list.Count; i++)
        {
            Transform t = list[i];
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, 0f - cellHeight * y, depth)
                : new Vector3(cellWidth * y, 0f - cellHeight * x, depth);
            // NGUI's Reposition can also animate the move and then calls onReposition; this stub
            // only sets the positions.
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}
