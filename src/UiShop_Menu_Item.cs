/*
 * Represents one shop tab. A click forwards the tab to UiShop.ChangeMenu, and the select states
 * are played as named clips on the first PAnimRoot found under it.
 */
using UnityEngine;

public class UiShop_Menu_Item : MonoBehaviour
{
    public eShopMenu shopMenu;
    PAnimRoot mAnimRoot;

    public void Initlize()
    {
        // The search includes inactive children. Initlize must run before any clip plays.
        mAnimRoot = GetComponentInChildren<PAnimRoot>(true);
        mAnimRoot.Initlize();
    }

    /// <summary>
    /// 메뉴 오픈할때 취해야 할 값으로 애니메이션 초기화
    /// </summary>
    public void UpdateForBringIn()
    {
        if (UiShop.ins.selectedMenu == shopMenu)
        {
            // The Init_ clips set the resting pose, while Selected and UnSelected are the
            // transitions used by ChangeMenu.
            mAnimRoot.Play("Init_Selected");
        }
        else
        {
            mAnimRoot.Play("Init_UnSelected");
        }
    }

    public void BtnClick()
    {
        UiShop.ins.ChangeMenu(this);
    }

    public void Select()
    {
        mAnimRoot.Play("Selected");
    }

    public void UnSelect()
    {
        mAnimRoot.Play("UnSelected");
    }
}
