/*
 * Runs the "tap to start" window. Awake registers the singleton, adds a PFSM component and hides
 * the root with its body and touch area left on. In_BringIn stores a callback and shows the window
 * unless it is already in BRING_IN. BtnClose, the touch handler, hands the stored callback to
 * PUtil.Toss. In_DissMiss hides the window unless it is already in DISS_MISS.
 */
using System;
using UnityEngine;

public class UiTapToStart : MonoBehaviour
{
    private PFSM    mFsm;

    #region Singleton
    public static UiTapToStart      Ins { get; private set; }

    private void Awake()
    {
        UiTapToStart.Ins                = this;
        // The state machine is added as a component at runtime on this same object. OnDestroy
        // calls ForceOut on it.
        this.mFsm                       = this.gameObject.AddComponent<PFSM>();
        this.mBody.gameObject.SetActive(true);
        this.mTouch.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTapToStart.Ins == this)
        {
            UiTapToStart.Ins            = null;
        }

        this.mFsm.ForceOut();
    }
    #endregion

    #region Inspector
    ///<summary>
    ///수동 입력입니다.
    ///</summary>
    [Header("-수동입력-")]
    public UIPanel      mPanel;
    public Transform    mBody;
    public GameObject   mTouch;
    #endregion

    #region 창의 상태
    public void In_BringIn(Action onTouched)
    {
        if(this.mFsm.currentState != State.BRING_IN)
        {
            // The callback is replaced only when a bring-in is accepted. A repeat call while
            // already shown keeps the first callback.
            this.mOnTouched             = onTouched;
            this.mFsm.ChangeState(State.BRING_IN);

            this.gameObject.SetActive(true);
        }
    }

    private Action      mOnTouched;
    public void BtnClose()
    {
        // Touching does not close the window here. The caller still has to call In_DissMiss.
        PUtil.Toss(mOnTouched);
    }

    internal void In_DissMiss()
    {
        if(this.mFsm.currentState != State.DISS_MISS)
        {
            this.mFsm.ChangeState(State.DISS_MISS);
            this.gameObject.SetActive(false);
        }
    }
    #endregion
}
