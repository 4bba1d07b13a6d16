/*
 * Holds the wallet account number, market price and balance as strings. Login and RefreshBalance
 * send requests through NetManager, and the replies come back through SetLoginInfo and SetBalance,
 * which store the values and raise a GameEvent. Ready makes one persistent object that keeps this
 * state across scene loads. While auto-refresh is on, a coroutine calls RefreshBalance every 30
 * real seconds and skips the call while mno is empty.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 지갑(MPay) 계정. 로그인(get-mpay-mno)으로 mno 를 받으면 계정이 있는 것이고, 잔액은 mpay-balance 로 새로 받는다.
/// SetAutoRefresh(true) 이면 계정이 있는 동안 잔액을 주기적으로 새로 받는다.
/// </summary>
public class MPay : MonoBehaviour
{
    public static MPay ins { get; private set; }

    const float AUTO_REFRESH_TIME = 30f;

    public string mno = "";
    public string market_price = "";
    /// <summary>
    /// Starts at "0" so GetMPay shows zero before any balance arrives, and ClearInfo resets it to
    /// the same value.
    /// </summary>
    public string balance = "0";

    public static void Ready()
    {
        if (ins == null)
        {
            var go = new GameObject("MPay");
            ins = go.AddComponent<MPay>();
            DontDestroyOnLoad(go);
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public bool HasAccount()
    {
        return !string.IsNullOrEmpty(mno);
    }

    /// <summary>
    /// 화면에 보일 잔액
    /// </summary>
    public string GetMPay()
    {
        int value;
        // A balance that is not an int, such as "12.5" or a number too large for int, is shown
        // exactly as received, without formatting.
        if (int.TryParse(balance, out value))
        {
            return PUtil.ToMoney(value);
        }
        return balance;
    }

    public void Login(Action<PResult> _onFinish)
    {
        NetManager.Get().MpayLogin_Send(_onFinish);
    }

    public void RefreshBalance(Action<PResult> _onFinish)
    {
        NetManager.Get().Mpay_Refresh_Balance_Send(mno, _onFinish);
    }

    // NetManager 가 답을 넘긴다
    internal void SetLoginInfo(RData_Mpay_Login _r)
    {
        mno = _r.Mno;
        balance = _r.balance;
        market_price = _r.market_price;

        GameEvent.Event_Mpay_Login();
    }

    internal void SetBalance(RData_Mpay_Refresh_Balance _r)
    {
        balance = _r.balance;
        market_price = _r.market_price;

        GameEvent.Event_Mpay_ChangedBalance(balance);
    }

    public void ClearInfo()
    {
        mno = "";
        market_price = "";
        balance = "0";
    }

    public void SetAutoRefresh(bool _on)
    {
        // Stopping first means calling this twice with true still leaves only one refresh loop
        // running.
        StopAllCoroutines();
        if (_on)
        {
            StartCoroutine(Co_AutoRefresh());
        }
    }

    IEnumerator Co_AutoRefresh()
    {
        while (true)
        {
            // A realtime wait, so slowing or pausing Time.timeScale does not delay the refresh.
            yield return new WaitForSecondsRealtime(AUTO_REFRESH_TIME);
            if (HasAccount())
            {
                RefreshBalance(null);
            }
        }
    }
}
