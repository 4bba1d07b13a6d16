/*
 * Coroutine-based popup that opens only from DISS_MISS or NULL and closes only from BRING_IN.
 * Co_BringIn registers the back blind and back key, parks the body off-screen, and calls
 * On_BringInBefore. After one frame it plays BringIn and waits for it. Co_DissMiss plays DissMiss,
 * removes the back key and hides the object. Each service, the super blind and the PPopupSystem
 * component are switched by flags. Each ChangeState passes a callback that stops all coroutines.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// PopupCommon
/// InOutAudio
/// BackKeyClickSystem
/// BackBlind
/// SuperBlind
/// PopupSystem
/// </summary>
public class UiPopup5 : MonoBehaviour {
    /// <summary>
    /// Protected so subclasses can read the current state.
    /// </summary>
    protected FSM mFsm = new FSM();

    public bool useIsPopup = true;
    public bool useBackKey = true;
    public bool useBackBlind = true;
    public bool isBackKeyToDissMiss = true;
    public bool useInOutAudio = true;
    public bool useSuperBlind = true;

    public Transform m_body;
    public PAnimRoot m_animRoot;
    public UIPanel m_panel;

    void Awake() {
        m_body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        if (m_animRoot.Has("Initlize")) {
            m_animRoot.Play("Initlize");
        }

        On_Awake();
        gameObject.SetActive(false);
        
        // Only popups with useIsPopup get a PPopupSystem, so turning the flag off leaves a plain
        // animated panel.
        if (useIsPopup) {
            gameObject.AddComponent<PPopupSystem>();
        }
    }

    void OnDestroy() {
        On_Destroy();
    }

    public virtual void In_BringIn() {
        // Opening is allowed only from DISS_MISS or NULL. Calls in any other state, including
        // BRING_IN, are ignored.
        if (mFsm.currentState == State.DISS_MISS || mFsm.currentState == State.NULL) {
            mFsm.ChangeState(State.BRING_IN, On_Out_BringIn);
            gameObject.SetActive(true);
            StartCoroutine(Co_BringIn());
        }
    }

    public virtual void In_DissMiss() {
        // Closing starts only from BRING_IN. A call while closing or while never opened does
        // nothing.
        if (mFsm.currentState == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, On_Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_BringIn() {
        if (useSuperBlind) {
            PUiSuperBlind.ins.BringIn(gameObject);
        }

        // The body stays off-screen until after the one-frame wait below.
        m_body.localPosition = new Vector3(10000, 0, 0);

        if (useBackBlind) {
            // Unlike the other popups, the back blind and back key are set up before the frame
            // wait.
            UiBackBlind.Ins.InBringIn(m_panel, In_DissMissByCancelSystem);
        }

        if (useBackKey) {
            PBackKey.Ins.AddOnClose(m_panel.depth, In_DissMissByCancelSystem);
        }

        if (useInOutAudio) {
            PUi.ins.PlayAudioUiOpen();
        }

        On_BringInBefore();

        yield return null;

        m_body.localPosition = Vector3.zero;

        if (m_animRoot != null) {
            m_animRoot.Play("BringIn");
            // Unscaled wait, so opening also finishes while the game is paused.
            yield return new WaitForSecondsRealtime(m_animRoot.GetLength("BringIn"));
        }

        if (useSuperBlind) {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }

        On_BringInEnd();
    }

    private IEnumerator Co_DissMiss() {
        // The hook runs before the super blind goes up.
        On_DissMissBefore();

        if (useSuperBlind) {
            PUiSuperBlind.ins.BringIn(gameObject);
        }

        if (useInOutAudio) {
            PUi.ins.PlayAudioUiClose();
        }

        if (useBackBlind) {
            UiBackBlind.Ins.InDissMiss(m_panel);
        }

        if (m_animRoot != null) {
            m_animRoot.Play("DissMiss");
            float length = m_animRoot.GetLength("DissMiss");
            // A zero or negative length skips the wait and hides the popup in the same frame.
            if (length > 0) {
                yield return new WaitForSecondsRealtime(length);
            }
        }

        if (useBackKey) {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }

        if (useSuperBlind) {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }

        // No yield follows, so On_DissMissEnd still runs after deactivation.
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
    /// Runs On_BackKeyToDissMiss for every cancel. Closing then follows only when
    /// isBackKeyToDissMiss is set.
    /// </summary>
    protected void In_DissMissByCancelSystem() {
        PUi.ins.PlayAudioClick();
        On_BackKeyToDissMiss();
        
        if (isBackKeyToDissMiss) {
            In_DissMiss();
        }
    }

    /// <summary>
    /// Passed to ChangeState when opening, so leaving that state stops Co_BringIn.
    /// </summary>
    protected virtual void On_Out_BringIn() {
        StopAllCoroutines();
    }

    protected virtual void On_Out_DissMiss() {
        StopAllCoroutines();
    }

    protected virtual void On_Destroy() {
    }

    protected virtual void On_BackKeyToDissMiss() {
    }

    protected virtual void On_Awake() {
    }
}
