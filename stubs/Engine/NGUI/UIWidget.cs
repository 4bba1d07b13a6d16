// Stand-in for NGUI's UIRect and UIWidget: a widget holds its colour (alpha in color.a), depth and size.
// Nothing is drawn; the values are plain state the game and the start read back.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }
    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
    public int depth { get { return mDepth; } set { mDepth = value; } }

    // NGUI sizes the widget to its sprite or texture; the stand-in has no art, so the size stays.
    public virtual void MakePixelPerfect() { }
}
