/*
 * Moves a marker, target, under the selected shop tab. Initlize must receive the UiShop before any
 * other call. SetFirst snaps the marker to a tab's local position, and ChangeMenu tweens it there
 * instead.
 */
using DG.Tweening;
using UnityEngine;

public class UiShop_Menu_Guide : MonoBehaviour
{
    UiShop mUiShop;

    public Transform target;

    Tweener mTwn;

    public void Initlize(UiShop _uiShop)
    {
        mUiShop = _uiShop;
    }

    internal void SetFirst(eShopMenu _menu)
    {
        UiShop_Menu_Item targetItem = mUiShop.GetItem(_menu);
        target.localPosition = targetItem.transform.localPosition;
    }

    internal void UpdateForBringIn()
    {
        SetFirst(mUiShop.selectedMenu);
    }

    internal void ChangeMenu(eShopMenu _menu)
    {
        UiShop_Menu_Item targetItem = mUiShop.GetItem(_menu);
        MoveTween(targetItem.transform.localPosition);
    }

    private void MoveTween(Vector3 _localPos)
    {
        // The running tween is killed first so two moves don't overlap. The 0.3 s OutBack tween
        // overshoots slightly, and SetUpdate(true) keeps it running while timeScale is 0.
        PUtil.KillTween(ref mTwn);
        mTwn = target.DOLocalMove(_localPos, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
    }
}
