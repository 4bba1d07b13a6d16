// Stand-in for NGUI's UIInput: holds the typed value (the start's `input` command sets it) and shows it
// on its label when it has one.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }
}
