/*
 * Lazy singleton: the first read of ins creates a "PCore" GameObject, adds this component and
 * caches its transform in tn. OnDestroy clears the static reference so the next read builds a new
 * one.
 */
using UnityEngine;

/// <summary>
/// getsingletone
/// </summary>
public class PCore : MonoBehaviour
{
    private static PCore _ins;
    public static PCore ins
    {
        get
        {
            if (_ins != null)
            {
                return _ins;
            }

            _ins = new GameObject("PCore").AddComponent<PCore>();
            _ins.Initialize();

            return _ins;
        }
    }

    public Transform tn;

    void Initialize()
    {
        tn = transform;
    }

    void OnDestroy()
    {
        if ((object)_ins == (object)this)
            _ins = null;
    }
}
