using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 팝업 뒤의 어두운 배경
/// Each open popup registers its panel with the action its back touch runs. The blind sits just
/// under the top popup's panel; touching it runs that popup's action. It hides when no popup is
/// left.
/// </summary>
public class UiBackBlind : MonoBehaviour
{
    public static UiBackBlind Ins { get; private set; }

    public UIPanel mPanel;

    private class Item
    {
        public UIPanel panel;
        public Action onTouch;
    }

    private List<Item> mItems = new List<Item>();

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using Ins.
    /// </summary>
    public static void Ready()
    {
        if (Ins == null)
        {
            Ins = Instantiate(Resources.Load<GameObject>("PUi/UiBackBlind"), PUiRoot.Ins.Transform).GetComponent<UiBackBlind>();
            Ins.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void InBringIn(UIPanel _panel, Action _onTouch)
    {
        InDissMiss(_panel);

        Item item = new Item();
        item.panel = _panel;
        item.onTouch = _onTouch;
        mItems.Add(item);

        UpdateDisplay();
    }

    public void InDissMiss(UIPanel _panel)
    {
        for (int i = mItems.Count - 1; i >= 0; i--)
        {
            if (mItems[i].panel == _panel)
            {
                mItems.RemoveAt(i);
            }
        }

        UpdateDisplay();
    }

    /// <summary>
    /// 배경 터치: the top popup's back action.
    /// </summary>
    public void BtnTouch()
    {
        Item top = GetTop();
        if (top != null && top.onTouch != null)
        {
            top.onTouch();
        }
    }

    private Item GetTop()
    {
        Item top = null;
        for (int i = 0; i < mItems.Count; i++)
        {
            if (top == null || mItems[i].panel.depth >= top.panel.depth)
            {
                top = mItems[i];
            }
        }
        return top;
    }

    private void UpdateDisplay()
    {
        Item top = GetTop();
        if (top == null)
        {
            gameObject.SetActive(false);
            return;
        }

        mPanel.depth = top.panel.depth - 1;
        gameObject.SetActive(true);
    }
}
