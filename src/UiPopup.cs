/*
 * Base popup that opens and closes through a PFSM and drives shared UI services around each
 * transition. In_BringIn and In_DissMiss switch state and start a coroutine. Each ChangeState call
 * passes a callback that stops all of this component's coroutines, so a new transition cuts off
 * the one in progress. While a coroutine runs, PUiSuperBlind is raised for this object. The
 * coroutines also register or remove the back-key handler, drive the back blind, play audio and
 * wait on the optional UiAnim timings. Subclasses hook in through the On_ virtual methods.
 */
using System.Collections;
using UnityEngine;

public class UiPopup : MonoBehaviour {

    [Header("-자동연결-")]
    public Transform mBody;
    public UiAnim mUiAnim;
    public PFSM mFsm;
    public UIPanel mPanel;

    public bool UseBackKey = true;
    public bool UseBackBlind = true;
    public bool CancelActionToDissMiss = true;
    public bool UseInOutAudio = true;

    /// <summary>
    /// Body is switched on and On_Awake runs while the object is still active. The popup then stays
    /// hidden until In_BringIn.
    /// </summary>
    private void Awake() {
        Body.gameObject.SetActive(true);
        mFsm = gameObject.AddComponent<PFSM>();
        On_Awake();
        gameObject.SetActive(false);

        gameObject.AddComponent<PPopupSystem>();
    }

    private void OnDestroy() {
        On_Destroy();
    }

    /// <summary>
    /// Falls back to the first child when no body is assigned, so the popup needs at least one
    /// child.
    /// </summary>
    public Transform Body {
        get {
            if (mBody == null) {
                mBody = transform.GetChild(0).transform;
            }
            return mBody;
        }
    }

    /// <summary>
    /// Set false after the first lookup, whether or not it found anything, so a missing UiAnim is
    /// searched for only once.
    /// </summary>
    private bool mHasUiAnim = true;

    /// <summary>
    /// Looks on the popup itself first, then on Body.
    /// </summary>
    public UiAnim UiAnim {
        get {
            if (mUiAnim == null && mHasUiAnim) {
                mUiAnim = gameObject.GetComponent<UiAnim>();
                if (mUiAnim == null) {
                    mUiAnim = Body.GetComponent<UiAnim>();
                }
                mHasUiAnim = false;
            }
            return mUiAnim;
        }
    }

    protected PFSM Fsm {
        get {
            if (mFsm == null) {
                mFsm = gameObject.AddComponent<PFSM>();
            }
            return mFsm;
        }
    }

    public UIPanel Panel {
        get {
            if (mPanel == null) {
                mPanel = gameObject.GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    /// <summary>
    /// True in every state except BRING_IN, so a popup that is open or opening ignores a second
    /// In_BringIn.
    /// </summary>
    public bool CanBringInState() {
        return mFsm.currentState != State.BRING_IN;
    }

    public virtual void In_BringIn() {
        if (CanBringInState()) {

            Fsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }

    /// <summary>
    /// Closing starts only from BRING_IN. A call while closing, or before the popup was ever
    /// opened, does nothing.
    /// </summary>
    public virtual void In_DissMiss() {

        State state = Fsm.currentState;
        if (state == State.BRING_IN) {
            Fsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_BringIn() {

        PUiSuperBlind.ins.BringIn(gameObject);

        if (UseBackKey) {
            // Registered at the panel's depth. The same handler is removed near the end of
            // Co_DissMiss.
            PBackKey.Ins.AddOnClose(Panel.depth, In_DissMissByCancelSystem);
        }

        // Moves the body far off-screen. It returns to zero after the optional one-frame wait
        // below.
        Body.transform.localPosition = new Vector3(100000, 0, 0);

        On_BringInBefore();

        if (UseInOutAudio) {
            PUi.ins.PlayAudioUiOpen();
        }

        if (UiAnim != null) {
            // Waits one frame only when a UiAnim exists. Without one, the body is put back in
            // place in the same frame.
            yield return null;   
        }

        if (UseBackBlind) {
            UiBackBlind.Ins.InBringIn(Panel, In_DissMissByCancelSystem);
        }

        Body.transform.localPosition = Vector3.zero;

        if (UiAnim != null) {
            UiAnim.BringIn();
            // Unscaled time is used, so the wait still ends while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(UiAnim.BringInTime);
        }

        PUiSuperBlind.ins.DissMiss(gameObject);

        On_BringInEnd();
    }

    private IEnumerator Co_DissMiss() {

        PUiSuperBlind.ins.BringIn(gameObject);
        On_DissMissBefore();

        if (UseInOutAudio) {
            PUi.ins.PlayAudioUiClose();
        }

        if (UseBackBlind) {
            UiBackBlind.Ins.InDissMiss(Panel);
        }

        if (UiAnim != null) {
            UiAnim.DissMiss();
            // A zero or negative DissMissTime skips the wait and hides the popup in the same
            // frame.
            if (UiAnim.DissMissTime > 0) {
                yield return new WaitForSecondsRealtime(UiAnim.DissMissTime);
            }
        }


        if (UseBackKey) {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }

        PUiSuperBlind.ins.DissMiss(gameObject);
        // No yield follows, so On_DissMissEnd still runs after the object is deactivated.
        gameObject.SetActive(false);

        On_DissMissEnd();
    }

    protected virtual void On_BringInEnd() {
    }

    protected virtual void On_BringInBefore() {
    }

    protected virtual void On_DissMissEnd() {
    }

    protected virtual void On_DissMissBefore() {
    }

    /// <summary>
    /// Handler for the back key and the back blind. On_CancelAndDissMiss always runs, and the popup
    /// closes only when CancelActionToDissMiss is set.
    /// </summary>
    protected void In_DissMissByCancelSystem() {
        On_CancelAndDissMiss();
        if (CancelActionToDissMiss) {
            In_DissMiss();
        }
    }

    /// <summary>
    /// Passed to ChangeState when opening. It stops Co_BringIn together with any other coroutine on
    /// this component.
    /// </summary>
    protected virtual void On_Out_BringIn() {
        StopAllCoroutines();
    }

    protected virtual void On_Out_DissMiss() {
        StopAllCoroutines();
    }

    protected virtual void On_Destroy() {
    }

    protected virtual void On_CancelAndDissMiss() {
    }

    protected virtual void On_Awake() {
    }
}
