// Stand-in for NGUI's UIScrollBar: value and bar size as plain state.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue = 0f;
    [SerializeField] float mSize = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
