// Stand-in for NGUI's NGUITools: only the helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    // sets the layer of every child of t, recursively (t itself keeps its layer, as in NGUI)
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
