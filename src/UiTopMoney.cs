/*
 * Shows a top bar with jem, gold and the MPay balance. In_BringIn, ignored when already in
 * BRING_IN, shows the bar and subscribes to GameEvent's currency and MPay events. It then fills
 * the labels from LocalPlayer's wallet and MPay and plays BringIn. The CharacterMPay shop menu
 * also gets the delayed "Mecon" animation. In_DissMiss unsubscribes and hides the bar after the
 * DissMiss animation; OnDestroy unsubscribes too. mIsActiveEvent keeps AddEvent and RevEvent
 * paired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiTopMoney : MonoBehaviour
{
    public Transform    body;
    private FSM         mFsm = new FSM();

    #region 화폐 변경 이벤트
    private bool mIsActiveEvent;

    /// <summary>
    /// Called from both In_DissMiss and OnDestroy, so the flag turns the second call into a no-op.
    /// The GameEvent.ins check lets it run during teardown after that singleton is gone.
    /// </summary>
    private void RevEvent()
    {
        // 이벤트 적용중이였다면..
        if (mIsActiveEvent)
        {
            // 이벤트 해제 상태로...
            mIsActiveEvent = false;

            // 뷰어 게임이벤트가 null이 아니면..
            if(GameEvent.ins != null)
            {
                // 이벤트 제거
                // 플레이어의 재화가 변경되면 호출 됩니다.
                GameEvent.ins.onChangedPlayerGold -= OnChangedGold;
                GameEvent.ins.onChangedPlayerJem -= OnChangedJem;
                GameEvent.ins.on_mpay_login -= OnMpayLogin;
                GameEvent.ins.on_mpay_changed_balance -= On_Mpay_Changed_Balance;
            }
        }
    }

    private void OnMpayLogin()
    {
        // After login, Update_MpayState switches the label from the need-account message to the
        // balance.
        Update_MpayState();
    }

    private void OnChangedJem(int _v)
    {
        lbJem.text      = PUtil.ToMoney(_v);
    }

    private void OnChangedGold(int _v)
    {
        lbGold.text     = PUtil.ToMoney(_v);
    }
    #endregion 화폐 변경 이벤트

    #region Singleton
    public static UiTopMoney        ins { get; private set; }

    private void Awake()
    {
        UiTopMoney.ins            = this;
        this.body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTopMoney.ins == this)
        {
            UiTopMoney.ins        = null;
        }

        RevEvent();
    }
    #endregion

    #region 창의 상태
    /// <summary>
    /// Resets the animation root once per entry into INITLIZE; repeated calls are ignored.
    /// </summary>
    public void In_Initlize()
    {
        if (this.mFsm.currentState != State.INITLIZE)
        {
            this.mFsm.ChangeState(State.INITLIZE);

            this.animRoot.Initlize();
        }
    }

    public void In_BringIn(eShopMenu _shopMenu)
    {
        if (this.mFsm.currentState != State.BRING_IN)
        {
            this.mFsm.ChangeState(State.BRING_IN,
                StopAllCoroutines);
            // The bar is made active before events are added and labels filled, so coroutines and
            // animation can run on it.
            this.gameObject.SetActive(true);

            AddEvent();
            // Labels are filled right after subscribing, because the events only report later
            // changes.
            UpdateDisplay();

            this.animRoot.Play("BringIn");

            // CharacterMPay layers the delayed Mecon entrance over the normal BringIn.
            if(_shopMenu == eShopMenu.CharacterMPay)
            {
                animRoot.Play("Mecon_In_Delay");
            }
        }
    }

    public void In_DissMiss()
    {
        if (this.mFsm.currentState != State.DISS_MISS)
        {
            this.mFsm.ChangeState(State.DISS_MISS,
                StopAllCoroutines);

            // Handlers are removed at once, so the labels stop changing while the bar fades out.
            RevEvent();
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_DissMiss()
    {
        animRoot.Play("DissMiss");

        // The realtime wait lets the bar hide even when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));

        this.gameObject.SetActive(false);
    }
    #endregion

    #region 프로세스
    ///<summary>
    ///여기서 속성의 상태를 업데이트 합니다.
    ///</summary>
    private void UpdateDisplay()
    {
        // Wallet values convert to int so the same handlers used by the int events can draw them.
        OnChangedJem(LocalPlayer.ins.wallet.jem);
        OnChangedGold(LocalPlayer.ins.wallet.gold);
        Update_MpayState();
    }

    private void Update_MpayState()
    {
        // Without an MPay account, the label shows the Msg.ERR_MPAY_NEED_ACOUNT text instead of a
        // balance.
        if (MPay.ins.HasAccount())
        {
            lbMpayValue.text = MPay.ins.GetMPay();
        }
        else
        {
            lbMpayValue.text = Msg.ERR_MPAY_NEED_ACOUNT;
        }
    }

    private void On_Mpay_Changed_Balance(string _balance)
    {
        // The text always comes from MPay.ins.GetMPay(), the same source Update_MpayState uses.
        lbMpayValue.text = MPay.ins.GetMPay();
    }

    ///<summary>
    ///여기서 각종 도구들을 적용합니다.
    ///ex)화폐변경 리스너 적용...
    ///</summary>
    private void AddEvent()
    {
        // Guards against adding the four handlers twice when In_BringIn runs again after a state
        // change.
        if (!mIsActiveEvent)
        {
            // 이벤트 적용 상태로 변경
            mIsActiveEvent = true;


            // 플레이어의 재화가 변경되면 호출 됩니다.
            GameEvent.ins.onChangedPlayerGold += OnChangedGold;
            GameEvent.ins.onChangedPlayerJem += OnChangedJem;
            GameEvent.ins.on_mpay_login += OnMpayLogin;
            GameEvent.ins.on_mpay_changed_balance += On_Mpay_Changed_Balance;
        }
    }
    #endregion 프로세스


    // 연출 관련

    #region Inspector
    public PAnimRoot        animRoot;
    public UILabel          lbJem;
    public UILabel          lbGold;
    public UILabel          lbMpayValue;
    #endregion

    /// <summary>
    /// Show_MeconMpay and Hide_MeconMpay play their clips directly, whatever state the FSM is in.
    /// </summary>
    public void Show_MeconMpay()
    {
        animRoot.Play("Mecon_In");
    }

    internal void Hide_MeconMpay()
    {
        animRoot.Play("Mecon_Out");
    }
    
}
