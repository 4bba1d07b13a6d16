// Stand-in for NGUI's UICenterOnChild: CenterOn(child) makes that child the centred one and calls
// onCenter at once (NGUI springs the scroll view there; nothing moves here). When enabled with nothing
// centred yet it centres on its first active child, as NGUI's Recenter picks the nearest.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    [System.NonSerialized] public OnCenterCallback onCenter;

    [System.NonSerialized] GameObject mCenteredObject;
    public GameObject centeredObject { get { return mCenteredObject; } }

    void OnEnable()
    {
        if (mCenteredObject == null) Recenter();
    }

    public void Recenter()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeInHierarchy) { CenterOn(t); return; }
        }
    }

    public void CenterOn(Transform target)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}
