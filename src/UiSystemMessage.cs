/*
 * Stacks short system messages using pooled UiSystemMessageItem clones of resItem placed under
 * body. Init must run before ShowMessage so the pool can build items. Each new message pops an
 * item at layer 0 and moves every playing item down one layer. It then fast-hides all but the
 * newest three. Items return to the pool and leave mPlayingItems through FinishedItem when their
 * fade ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiSystemMessage : MonoBehaviour
{
    #region ---------- Public 변수 ----------
    [Header("바디")]
    public Transform body;

    [Header("아이템")]
    public GameObject resItem;
    #endregion

    #region ---------- 정적변수 ----------
    public static UiSystemMessage Ins { get; private set; }
    #endregion

    #region ---------- MonoBehaviour 기본 ----------
    private void Awake()
    {
        Ins = this;
        // The template is hidden so it never shows itself. Its clones start inactive and are
        // switched on by the item's ShowMessage.
        resItem.SetActive(false);
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }
    #endregion

    public void Init()
    {
        mObjPool.Init(() => MakeItem(), 1, 1);
    }

    #region 객체풀
    private PObjPool<UiSystemMessageItem> mObjPool = new PObjPool<UiSystemMessageItem>();
    private UiSystemMessageItem MakeItem()
    {
        return Instantiate(resItem, body).GetComponent<UiSystemMessageItem>();
    }
    #endregion

    private List<UiSystemMessageItem> mPlayingItems = new List<UiSystemMessageItem>();
    public void ShowMessage(string _msg)
    {
        var item = mObjPool.Pop();
        // The new message always starts at layer 0. FinishedItem is handed over so the item can
        // return itself.
        item.ShowMessage(_msg, 0, FinishedItem);

        // Existing items are shifted before the new one is added. Each LayerDown lowers an item's
        // layer by one, which raises it by LayerPositionFactor.
        for (int i = 0; i < mPlayingItems.Count; i++)
            mPlayingItems[i].LayerDown();

        mPlayingItems.Add(item);

        // Worked example: with 5 playing items, hideStart is 2, so items 0 and 1 fast-hide and the
        // newest three stay. With 3 items, hideStart is 0 and none are hidden.
        int hideStart = 0;
        if (mPlayingItems.Count > 2)
        {
            hideStart = mPlayingItems.Count - 3;
            for (int i = 0; i < mPlayingItems.Count; i++)
            {
                // HideNow acts only on items still showing, so items that are already fading are
                // left alone.
                if (i < hideStart)
                    mPlayingItems[i].HideNow();
            }
        }
    }

    private void FinishedItem(UiSystemMessageItem _item)
    {
        mObjPool.Push(_item);
        // Removal happens only when the fade ends, so fading items still count and still get moved
        // by LayerDown until then.
        mPlayingItems.Remove(_item);
    }
}
