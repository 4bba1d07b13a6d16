/*
 * Runs the shop screen, which holds a row of tabs, a guide marker under the selected tab and one
 * sub-panel per tab (gems, gem characters, MPay characters). Initlize must run once before the
 * first In_BringIn, because it indexes the tab items, places the guide and builds the three
 * sub-panels. In_BringIn activates the screen, sets the MPay tab from login data, resets the tab
 * poses and shows the panel of selectedMenu. That field keeps its value between openings. Tab
 * clicks come in through ChangeMenu. In_DissMiss plays the closing clip and then deactivates the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiShop : MonoBehaviour
{
    public PAnimRoot mAnimRoot;

    /// <summary>
    /// Holds the current tab. The guide starts on it in Initlize, and the shop reopens on it.
    /// </summary>
    public eShopMenu selectedMenu = eShopMenu.Jem;
    public UiShop_Menu_Guide menuGuide;

    Transform mBody;
    UIPanel mPanel;

    /// <summary>
    /// Guards Initlize so the tab index and the sub-panels are built only once.
    /// </summary>
    bool mInitlized;
    /// <summary>
    /// Null until Initlize runs, so UpdateDisplay, GetItem and ChangeMenu all need Initlize first.
    /// </summary>
    Dictionary<eShopMenu, UiShop_Menu_Item> mDicShopMenu;

    /// <summary>
    /// Guards the open and close entry points so a repeated call for the state already entered does
    /// nothing.
    /// </summary>
    FSM mFsm = new FSM();

    /// <summary>
    /// Toggled by Update_Mpay_OnOff on every opening.
    /// </summary>
    [Header("Mpay On/Off")]
    public GameObject m_mpay_btn;
    public Collider2D m_mpay_menu_btn;
    public GameObject m_mpay_menu_lb_mpay;
    public GameObject m_mpay_menu_lb_update;

    //각종 메뉴
    public UiShop_Jem shopJem;
    public UiShop_Char_Jem shopCharJem;
    public UiShop_Char_MPay shopCharMPay;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still refers to this instance, so a
    /// newer instance's registration is left intact.
    /// </summary>
    public static UiShop ins
    {
        get;
        private set;
    }

    /// <summary>
    /// The Body child is forced active and the animation root is initialised while the object is
    /// still active. The screen then starts hidden until In_BringIn.
    /// </summary>
    void Awake()
    {
        ins = this;

        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);

        mAnimRoot.Initlize();

        mPanel = GetComponent<UIPanel>();

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Btn_ShowMpayCaution()
    {
        UiMPayCaution.ins.In_BringIn();
    }

    public void Initlize()
    {
        // GetComponentsInChildren with true also finds inactive tabs. Dictionary.Add throws if two
        // tab items share a shopMenu value. The guide is placed only after indexing, because
        // SetFirst reads the tab's position through GetItem.
        if (!mInitlized)
        {
            mInitlized = true;
            //dic 초기화
            mDicShopMenu = new Dictionary<eShopMenu, UiShop_Menu_Item>();
            //찾기
            UiShop_Menu_Item[] arrayUiItem = GetComponentsInChildren<UiShop_Menu_Item>(true);
            //넣기
            for (int i = 0; i < arrayUiItem.Length; i++)
            {
                mDicShopMenu.Add(arrayUiItem[i].shopMenu, arrayUiItem[i]);
            }
            //초기화
            for (int i = 0; i < arrayUiItem.Length; i++)
            {
                arrayUiItem[i].Initlize();
            }

            //set first
            menuGuide.Initlize(this);
            menuGuide.SetFirst(selectedMenu);

            //초기화
            shopJem.Initlize();
            // Both character panels draw from the same chart, split by category: Gem keeps jem
            // characters and MPay keeps the rest. Each sub-panel ends hidden after its Initlize.
            shopCharJem.Initlize(eItemCategory.Gem);
            shopCharMPay.Initlize(eItemCategory.MPay);
        }
    }

    public UiShop_Menu_Item GetItem(eShopMenu _menu)
    {
        // Returns null for a menu with no tab item. ChangeMenu and the guide dereference the
        // result, so every menu they are given needs a tab.
        if (mDicShopMenu.ContainsKey(_menu))
        {
            return mDicShopMenu[_menu];
        }
        return null;
    }

    //화면 갱신
    public void UpdateDisplay()
    {
        // Snaps every tab to its selected or unselected pose for the current selectedMenu.
        foreach (var item in mDicShopMenu)
        {
            item.Value.UpdateForBringIn();
        }
    }

    public void In_BringIn()
    {
        // StopAllCoroutines is handed to the state change so that a pending Co_DissMiss, which
        // would deactivate the object when its wait ends, can be stopped.
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);
            Update_Mpay_OnOff();
            Co_BringIn();
        }
    }

    private void Update_Mpay_OnOff()
    {
        // Requires login data to be present. When MPay is closed, the tab stays visible but its
        // collider is disabled so it can't be tapped, and its label is replaced by the update
        // label.
        if (NetManager.last_rdata_login.isMpayOpen())
        {
            //온일때
            m_mpay_btn.SetActive(true);
            m_mpay_menu_btn.enabled = true;
            m_mpay_menu_lb_mpay.SetActive(true);
            m_mpay_menu_lb_update.SetActive(false);
        }
        else
        {
            //오프일때
            m_mpay_btn.SetActive(false);
            m_mpay_menu_btn.enabled = false;
            m_mpay_menu_lb_mpay.SetActive(false);
            m_mpay_menu_lb_update.SetActive(true);
        }
    }

    void Co_BringIn()
    {
        UpdateDisplay();

        mAnimRoot.Play("BringIn");

        // Registers the back handler at this panel's depth. Co_DissMiss removes it, so each
        // opening is paired with one removal.
        PBackKey.Ins.AddOnClose(mPanel.depth, On_Back);

        //서브메뉴 호출
        BringIn_Sub(selectedMenu);
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    /// <summary>
    /// The back handler is removed first, so a back press during the closing clip does nothing. The
    /// wait uses real time, so it still ends when timeScale is 0.
    /// </summary>
    IEnumerator Co_DissMiss()
    {
        PBackKey.Ins.RemoveOnClose(On_Back);
        DissMiss_MeconCash(selectedMenu);

        mAnimRoot.Play("DissMiss");

        yield return new WaitForSecondsRealtime(mAnimRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Plays the click sound and passes navigation to MainScene instead of closing the shop
    /// directly.
    /// </summary>
    void On_Back()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.In_Menu_ModeOrStage();
    }

    #region widget:ChangeMenu

    public void ChangeMenu(UiShop_Menu_Item _item)
    {
        // The old tab is torn down while selectedMenu still names it, because the DissMiss helpers
        // take that old value. Example: going from Jem to CharacterMPay hides shopJem, unselects
        // the Jem tab, moves the guide, shows the MPay balance and shows shopCharMPay.
        if (_item.shopMenu == selectedMenu)
        {
            //이미 선택돼있는허면 리턴
            return;
        }

        //재화 표시 숨김
        DissMiss_MeconCash(selectedMenu);

        //서브메뉴 오무
        DissMiss_Sub(selectedMenu);

        //선택 해제
        GetItem(selectedMenu).UnSelect();

        //메뉴 변경
        selectedMenu = _item.shopMenu;

        //선택
        _item.Select();

        //메뉴 가이드 이동
        menuGuide.ChangeMenu(selectedMenu);

        //재화 표시
        BringIn_MeconCash(selectedMenu);

        //서브메뉴 호출
        BringIn_Sub(selectedMenu);
    }

    void BringIn_MeconCash(eShopMenu _menu)
    {
        // Only CharacterMPay has a currency display. Every other menu falls through and nothing
        // happens.
        switch (_menu)
        {
            case eShopMenu.CharacterMPay:
                UiTopMoney.ins.Show_MeconMpay();
                break;
        }
    }

    void DissMiss_MeconCash(eShopMenu _menu)
    {
        switch (_menu)
        {
            case eShopMenu.CharacterMPay:
                UiTopMoney.ins.Hide_MeconMpay();
                break;
        }
    }

    void BringIn_Sub(eShopMenu _menu)
    {
        // A menu without a case here shows no sub-panel.
        switch (_menu)
        {
            case eShopMenu.Jem:
                shopJem.BringIn();
                break;
            case eShopMenu.CharacterJem:
                shopCharJem.BringIn();
                break;
            case eShopMenu.CharacterMPay:
                shopCharMPay.BringIn();
                break;
        }
    }
    void DissMiss_Sub(eShopMenu _menu)
    {
        switch (_menu)
        {
            case eShopMenu.Jem:
                shopJem.DissMiss();
                break;
            case eShopMenu.CharacterJem:
                shopCharJem.DissMiss();
                break;
            case eShopMenu.CharacterMPay:
                shopCharMPay.DissMiss();
                break;
        }
    }

    #endregion
}
