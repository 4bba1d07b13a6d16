// Stand-in for NGUI's AnimatedAlpha: applies its alpha to the UIWidget and/or UIPanel on the same object
// when enabled and every LateUpdate, as NGUI's does.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    [Range(0f, 1f)]
    public float alpha = 1f;

    [System.NonSerialized] UIWidget mWidget;
    [System.NonSerialized] UIPanel mPanel;

    void OnEnable()
    {
        mWidget = GetComponent<UIWidget>();
        mPanel = GetComponent<UIPanel>();
        LateUpdate();
    }

    void LateUpdate()
    {
        if (mWidget != null) mWidget.alpha = alpha;
        if (mPanel != null) mPanel.alpha = alpha;
    }
}
