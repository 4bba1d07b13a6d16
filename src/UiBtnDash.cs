/*
 * Drives the on-screen dash button from the local player's dash state. It toggles the on/off
 * sprites, collider, level label, ring animation, glow and text effect, and raises onDashCall when
 * pressed. Initlize must run before dash events can arrive: it caches the local GamePlayerInfo,
 * subscribes to its two dash events once, seeds the gauge and draws the current state. OnDestroy
 * unsubscribes. Showing and hiding go through In_BringIn and In_DissMiss, which an FSM keeps
 * alternating; each plays its child animation object between PUiSuperBlind BringIn and DissMiss
 * calls.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using System;

public class UiBtnDash : MonoBehaviour
{

    /// <summary>
    /// Set in Awake and cleared in OnDestroy only while it still points at this instance, so
    /// destroying an older instance leaves a newer one registered.
    /// </summary>
    public static UiBtnDash ins
    {
        get;
        private set;
    }
    # region EVENT

    /// <summary>
    /// Starts with an empty delegate, so BtnDashCall can invoke it without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public event Action onDashCall = delegate { };

    # endregion

    public UiBtnDash_AmountGauge mDashAmountGauge;


    private void OnChangedDashValue(GamePlayerInfo info)
    {
        mDashAmountGauge.Changed(info);
    }



    /// <summary>
    /// Written by ScreenOut and restored by ScreenIn. Calling ScreenIn with no earlier ScreenOut
    /// moves the button to the zero vector. Two ScreenOut calls in a row save the off-screen
    /// position.
    /// </summary>
    private Vector3 m_backupPosition;

    # region 컴포넌트 - 공통

    [Header("공통")]
    public Collider2D btnCollier;
    public UiBtnDash_ActiveAnimation dashAnimation;
    public GameObject spriteDashOn;
    public GameObject spriteDashOff;
    public GameObject effectLight;
    public UiBtnDash_EffectText effectText;
    public UILabel lbDashLevel;
    # endregion

    /// <summary>
    /// Pairs AddEvent with RevEvent so handlers are added at most once and removed only after being
    /// added.
    /// </summary>
    private bool mAddEvent;

    /// <summary>
    /// The clip lengths are measured here into mBringInTime and mDissMissTime. The root is then
    /// deactivated, so the button stays hidden until In_BringIn activates it.
    /// </summary>
    private void Awake()
    {
        ins = this;

        mBody.gameObject.SetActive(true);
        
        mAnimDissMiss.SetActive(false);
        mAnimBringIn.SetActive(false);
        mBringInTime = SimpleAnim.CalAnimationTime(mAnimBringIn);
        mDissMissTime = SimpleAnim.CalAnimationTime(mAnimDissMiss);

        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
        RevEvent();
    }

    /// <summary>
    /// Parks the button at x = 10000 instead of deactivating it, so the object stays active.
    /// </summary>
    internal void ScreenOut()
    {
        m_backupPosition = transform.position;
        transform.position = new Vector3(10000, 0, 0);
    }

    public void ScreenIn()
    {
        transform.position = m_backupPosition;
    }





    /// <summary>
    /// Looks up the local player info again rather than using mGamePlayerInfo. If that lookup
    /// returns null, the flag is still cleared but the handlers stay attached.
    /// </summary>
    private void RevEvent()
    {
        if (mAddEvent == true)
        {
            mAddEvent = false;
            var playerInfo = GamePlayerInfo.GetPlayerInfo(PlayerType.Local);
            if (playerInfo != null)
            {
                playerInfo.onDashChanged -= OnDashChanged;
                playerInfo.onChangedDashValue -= OnChangedDashValue;
            }
        }
    }

    public void BtnDashCall()
    {
        onDashCall();
    }

    void OnDashChanged(GamePlayerInfo info)
    {
        UpdateDisplay();
    }

    /// <summary>
    /// Order matters: AddEvent uses the mGamePlayerInfo cached on the line before, and the gauge is
    /// seeded before the first UpdateDisplay.
    /// </summary>
    public void Initlize()
    {
        mGamePlayerInfo = GamePlayerInfo.GetPlayerInfo(PlayerType.Local);

        AddEvent();

        mDashAmountGauge.Initzlie(mGamePlayerInfo);

        UpdateDisplay();
    }


    /// <summary>
    /// Reads the local player again on every call. A dashCount above zero enables the button with
    /// that count, for example 3 becomes EnableButton(3); zero or a negative count disables it.
    /// </summary>
    void UpdateDisplay()
    {
        GamePlayerInfo playerInfo = GamePlayerInfo.GetPlayerInfo(PlayerType.Local);

        if (playerInfo.dashCount > 0)
        {
            EnableButton(playerInfo.dashCount);
        }
        else
        {
            DisableButton();
        }
    }



    #region 사용가능 상태

    /// <summary>
    /// With n = 1 the glow stops; with n = 2 or more it plays. The text effect plays only when n
    /// equals Const.DASH_MAX and stops otherwise.
    /// </summary>
    private void EnableButton(int n)
    {
        PUtil.SetActive(spriteDashOn, true);
        PUtil.SetActive(spriteDashOff, false);

        btnCollier.enabled = true;
        dashAnimation.Play(n);
        ChangeDashLevel(n);

        if (n >= 2)
            EffectLightPlay();
        else
            EffectLightStop();

        if (n == Const.DASH_MAX)
            effectText.Play();
        else
            effectText.Stop();
    }

    void ChangeDashLevel(int n)
    {
        lbDashLevel.text = n.ToString();
    }

    #endregion

    #region 사용불가 상태 

    private void DisableButton()
    {
        PUtil.SetActive(spriteDashOn, false);
        PUtil.SetActive(spriteDashOff, true);

        btnCollier.enabled = false;
        dashAnimation.Hide();
        EffectLightStop();
        effectText.Stop();
    }

    void EffectLightPlay()
    {
        SimpleAnim.Play(effectLight, "in");
    }

    /// <summary>
    /// The "out" animation plays only when the light is active, so disabling from an already-off
    /// state does not replay the fade-out.
    /// </summary>
    void EffectLightStop()
    {
        if (effectLight.activeSelf)
            SimpleAnim.Play(effectLight, "out");
    }
    #endregion

    /// <summary>
    /// The mAddEvent guard means a second Initlize does not double-subscribe.
    /// </summary>
    private void AddEvent()
    {
        if (mAddEvent == false)
        {
            mAddEvent = true;
            mGamePlayerInfo.onDashChanged += OnDashChanged;
            mGamePlayerInfo.onChangedDashValue += OnChangedDashValue;
        }
    }




    #region 상태 인AND아웃 전환 / 애니메이션 / 코루틴
    #region 컴포넌트 - 애니메이션

    public Transform mBody;
    public GameObject mAnimBringIn;
    public GameObject mAnimDissMiss;

    #endregion

    #region 데이터 변수

    GamePlayerInfo mGamePlayerInfo;
    FSM mFsm = new FSM();

    private float mBringInTime = 1f;
    private float mDissMissTime = 1f;
    /// <summary>
    /// This nested enum hides the outer State type, which is why the FSM calls below write
    /// global::State explicitly.
    /// </summary>
    private enum State
    {
        Null,
        Disable,
        Enable
    }

    #endregion

    #region 외부호출 함수



    /// <summary>
    /// Runs only from Null or DISS_MISS, so repeated calls while already bringing in do nothing.
    /// StopAllCoroutines is passed to the FSM along with the new state.
    /// </summary>
    public void In_BringIn()
    {
        if (mFsm.currentState == global::State.Null || mFsm.currentState == global::State.DISS_MISS)
        {
            gameObject.SetActive(true);
            mFsm.ChangeState(global::State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }
    /// <summary>
    /// The wait uses real time, so it ignores Time.timeScale.
    /// </summary>
    IEnumerator Co_BringIn()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        mAnimDissMiss.SetActive(false);
        mAnimBringIn.SetActive(true);
        yield return new WaitForSecondsRealtime(mBringInTime);
        PUiSuperBlind.ins.DissMiss(gameObject);
    }

    /// <summary>
    /// Runs only after a bring-in, so it cannot dismiss twice or dismiss a button that was never
    /// shown.
    /// </summary>
    public void In_DissMiss()
    {
        if (mFsm.currentState == global::State.BRING_IN)
        {
            mFsm.ChangeState(global::State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    /// <summary>
    /// Deactivates the root once the dismiss clip time has elapsed. In_BringIn reactivates it.
    /// </summary>
    IEnumerator Co_DissMiss()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        mAnimBringIn.SetActive(false);
        mAnimDissMiss.SetActive(true);
        yield return new WaitForSecondsRealtime(mDissMissTime);
        PUiSuperBlind.ins.DissMiss(gameObject);
        gameObject.SetActive(false);
    }
    #endregion

    #endregion

}
