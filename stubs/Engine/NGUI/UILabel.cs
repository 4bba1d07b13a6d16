// Stand-in for NGUI's UILabel: holds its text (and the widget colour); nothing is rendered.
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}
