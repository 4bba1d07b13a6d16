/*
 * Popup like UiPopup2, but it uses a PAnimRoot and splits the opening across two frames.
 * On_BringInBefore runs at the end of the first frame, and the body is shown and animated from the
 * next one. Editor Reset fills empty references from children. GetPanel looks only on the popup's
 * own object. The FSM admits opening from any state but BRING_IN and closing only from BRING_IN.
 * The state changes pass callbacks that stop all coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiPopup3 : MonoBehaviour {

    private FSM mFsm = new FSM();

    public bool UseBackKey = true;
    public bool UseBackBlind = true;
    public bool CancelActionToDissMiss = true;
    public bool UseInOutAudio = true;

    public Transform mBody;
    public PAnimRoot animRoot;
    public UIPanel mPanel;

    private void Awake() {
        GetBody().gameObject.SetActive(true);
        animRoot.Initlize();
        On_Awake();
        gameObject.SetActive(false);

        gameObject.AddComponent<PPopupSystem>();
    }

    private void OnDestroy() {
        On_Destroy();
    }

    /// <summary>
    /// Needs at least one child when mBody is empty.
    /// </summary>
    public Transform GetBody() {
        if (mBody == null) {
            mBody = transform.GetChild(0).transform;
        }
        return mBody;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor. It fills each empty
    /// reference from children, including inactive ones.
    /// </summary>
    private void Reset() {
        if (mBody == null) {
            mBody = transform.GetChild(0).transform;
        }
        
        if (mPanel == null) {
            // Searches children, while GetPanel at runtime checks only the popup's own object.
            mPanel = GetComponentInChildren<UIPanel>(true);
        }

        if (animRoot == null) {
            animRoot = GetComponentInChildren<PAnimRoot>(true);
        }
    }

    public UIPanel GetPanel() {
        if (mPanel == null) {
            mPanel = gameObject.GetComponent<UIPanel>();
        }
        return mPanel;
    }

    /// <summary>
    /// Any state but BRING_IN allows opening.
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
        // Closing starts only from BRING_IN.
        if (state == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_BringIn() {

        PUiSuperBlind.ins.BringIn(gameObject);

        if (UseBackKey) {
            // The handler is registered at the panel's depth and removed again at the end of
            // Co_DissMiss.
            PBackKey.Ins.AddOnClose(GetPanel().depth, In_DissMissByCancelSystem);
        }

        // Parks the body far off-screen until the body is placed back after the second wait.
        GetBody().transform.localPosition = new Vector3(100000, 0, 0);

        if (UseInOutAudio) {
            PUi.ins.PlayAudioUiOpen();
        }

        // On_BringInBefore runs only after this frame has rendered.
        yield return new WaitForEndOfFrame();

        On_BringInBefore();

        // One more frame passes before the back blind appears and the body returns to zero.
        yield return null;

        if (UseBackBlind) {
            UiBackBlind.Ins.InBringIn(GetPanel(), In_DissMissByCancelSystem);
        }

        GetBody().transform.localPosition = Vector3.zero;

        if (animRoot != null) {
            animRoot.Play("BringIn");
            // The wait uses the BringIn clip's length in real seconds, so it also ends while time
            // is paused.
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
            // A zero or negative length skips the wait, so the popup hides in the same frame.
            if (length > 0) {
                yield return new WaitForSecondsRealtime(length);
            }
        }

        if (UseBackKey) {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }

        PUiSuperBlind.ins.DissMiss(gameObject);
        // No yield follows, so On_DissMissEnd still runs once the object is inactive.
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
    /// The click sound and cancel hook always run. Closing follows only when CancelActionToDissMiss
    /// is set.
    /// </summary>
    protected void In_DissMissByCancelSystem() {
        PUi.ins.PlayAudioClick();
        On_CancelAndDissMiss();
        if (CancelActionToDissMiss) {
            In_DissMiss();
        }
    }

    /// <summary>
    /// Given to ChangeState when opening, so a later state change stops Co_BringIn.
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
