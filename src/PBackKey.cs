/*
 * Routes the Escape (Android back) key to the open screen with the highest depth, or to a quit
 * handler when no screen is registered. Screens register callbacks through AddOnClose, which keeps
 * the list sorted by depth, and leave through RemoveOnClose; Update calls only the last entry.
 * Ready must run once before Ins is used.
 */
using UnityEngine;
using System.Collections.Generic;

public class PBackKey : MonoBehaviour
{
    public static PBackKey Ins { get; private set; }

    public System.Action mOnQuit;
    public List<BackInfo> mListOnClose = new List<BackInfo>();

    public static void Ready()
    {
        // Only the first call creates the object; later calls keep the existing instance.
        if (Ins != null) return;

        var pGo = new GameObject("BackKey");
        pGo.transform.SetParent(PETC.ins.transform);
        Ins = pGo.AddComponent<PBackKey>();
    }

    void OnDestroy()
    {
        // The cast to object makes this a plain reference comparison instead of Unity's overloaded
        // ==.
        if ((object)Ins == this)
        {
            Ins = null;
        }
    }

    public void SetOnQuit(System.Action onQuite)
    {
        mOnQuit = onQuite;
    }

    /// <summary>
    /// Sorted insert: the list stays in ascending depth order, and equal depths go after existing
    /// ones. With depths [1,3], adding depth 3 appends to give [1,3,3], and adding depth 2 lands at
    /// index 1. A delegate already in the list is ignored.
    /// </summary>
    public void AddOnClose(int depth, System.Action onAction)
    {
        if (onAction == null) return;

        for (int i = 0; i < mListOnClose.Count; i++)
        {
            if (mListOnClose[i].action == onAction)
            {
                return;
            }
        }

        BackInfo item;
        item.depth = depth;
        item.action = onAction;
        var insertIndex = mListOnClose.Count;

        for (int i = 0; i < mListOnClose.Count; i++)
        {
            if (item.depth < mListOnClose[i].depth)
            {
                insertIndex = i;
                break;
            }
        }

        mListOnClose.Insert(insertIndex, item);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A back press that arrives together with a mouse-button or touch event is ignored.
            if (Input.GetMouseButtonDown(0)) return;
            if (Input.GetMouseButtonUp(0)) return;
            if (Input.GetMouseButton(0)) return;
            if (Input.touchCount > 0) return;

            if (mListOnClose.Count > 0)
            {
                // The entry stays in the list after its callback runs; it leaves only through
                // RemoveOnClose or Clear.
                var item = mListOnClose[mListOnClose.Count - 1];
                if (item.action != null)
                {
                    item.action();
                }
            }
            else if (mOnQuit != null)
            {
                mOnQuit();
            }
        }
    }

    public void RemoveOnClose(System.Action onAction)
    {
        var index = -1;
        // Keeps the last matching index. AddOnClose rejects duplicates, so at most one entry is
        // removed.
        for (int i = 0; i < mListOnClose.Count; i++)
        {
            if (mListOnClose[i].action == onAction)
            {
                index = i;
            }
        }

        if (index != -1)
        {
            mListOnClose.RemoveAt(index);
        }
    }

    public void Clear()
    {
        mOnQuit = null;
        mListOnClose.Clear();
        mListOnClose = new List<BackInfo>();
    }
}
