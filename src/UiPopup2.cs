/*
 * Popup with the same open and close flow as UiPopup, built on an FSM field and a UAnimRoot. The
 * root plays clips named BringIn and DissMiss, and GetLength for each clip sets how long the
 * coroutines wait. PUiSuperBlind stays raised for the whole transition. The back-key handler is
 * added when opening and removed at the end of closing. The cancel path plays a click before
 * running the hook.
 */
using UnityEngine;
using System.Collections;

public class UiPopup2 : MonoBehaviour {

    /// <summary>
    /// Created together with the instance, so state checks work even before Awake.
    /// </summary>
    private FSM mFsm = new FSM();

    public bool UseBackKey = true;
    public bool UseBackBlind = true;
    public bool CancelActionToDissMiss = true;
    public bool UseInOutAudio = true;

    public Transform mBody;
    public UAnimRoot animRoot;
    public UIPanel mPanel;

    private void Awake() {
        GetBody().gameObject.SetActive(true);
        // Initlize runs before On_Awake, so subclass setup can already use the animation root.
        animRoot.Initlize();
        On_Awake();
        gameObject.SetActive(false);

        gameObject.AddComponent<PPopupSystem>();
    }

    private void OnDestroy() {
        On_Destroy();
    }

    /// <summary>
    /// Falls back to the first child, so the popup needs at least one child when mBody is empty.
    /// </summary>
    public Transform GetBody() {
        if (mBody == null) {
            mBody = transform.GetChild(0).transform;
        }
        return mBody;
    }

    public UIPanel GetPanel() {
        if (mPanel == null) {
            mPanel = gameObject.GetComponent<UIPanel>();
        }
        return mPanel;
    }

    /// <summary>
    /// Only BRING_IN blocks opening, so a second In_BringIn on an open popup does nothing.
    /// </summary>
    public bool CanBringInState() {
        return mFsm.currentState != State.BRING_IN;
    }

    public virtual void In_BringIn() {
        if (CanBringInState()) {

            mFsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }

    public virtual void In_DissMiss() {

        State state = mFsm.currentState;
        // Closing starts only from BRING_IN. Other calls are ignored.
        if (state == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_BringIn() {

        PUiSuperBlind.ins.BringIn(gameObject);

        if (UseBackKey) {
            PBackKey.Ins.AddOnClose(GetPanel().depth, In_DissMissByCancelSystem);
        }

        GetBody().transform.localPosition = new Vector3(100000, 0, 0);

        On_BringInBefore();

        if (UseInOutAudio) {
            PUi.ins.PlayAudioUiOpen();
        }

        // Always waits one frame before the body is moved back from off-screen, whether or not an
        // animation root exists.
        yield return null;

        if (UseBackBlind) {
            UiBackBlind.Ins.InBringIn(GetPanel(), In_DissMissByCancelSystem);
        }

        GetBody().transform.localPosition = Vector3.zero;

        if (animRoot != null) {
            animRoot.Play("BringIn");
            // Waits the BringIn clip's length in unscaled seconds. The super blind is lifted only
            // after that.
            yield return new WaitForSecondsRealtime(animRoot.GetLength("BringIn"));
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
            UiBackBlind.Ins.InDissMiss(GetPanel());
        }

        if (animRoot != null) {
            animRoot.Play("DissMiss");
            float length = animRoot.GetLength("DissMiss");
            // A zero or negative clip length skips the wait and hides the popup in the same frame.
            if (length > 0) {
                yield return new WaitForSecondsRealtime(length);
            }
        }

        if (UseBackKey) {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }

        PUiSuperBlind.ins.DissMiss(gameObject);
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
    /// Plays the click sound first. Closing then follows only when CancelActionToDissMiss is set.
    /// </summary>
    protected void  In_DissMissByCancelSystem() {
        PUi.ins.PlayAudioClick();
        On_CancelAndDissMiss();
        if (CancelActionToDissMiss) {
            In_DissMiss();
        }
    }

    /// <summary>
    /// Passed to ChangeState when opening, so a later state change stops the opening coroutine.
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
