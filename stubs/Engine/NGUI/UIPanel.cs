// Stand-in for NGUI's UIPanel: alpha, depth, sorting order, render queue start and clip region as plain state.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth = 0;
    [SerializeField] int mSortingOrder = 0;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);

    public int startingRenderQueue = 3000;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
    public int depth { get { return mDepth; } set { mDepth = value; } }
    // x, y: centre; z, w: size (as NGUI has it)
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }
}
