/*
 * Popup whose transitions run as chained steps on an Updater instead of coroutines. Each step does
 * its work and then books the next one with Next, either a frame later or after a clip's length.
 * Out_BringIn and Out_DissMiss are handed to ChangeState and clear any booked step. The super
 * blind, back key, back blind and audio are each switched by a flag. Closing is accepted from any
 * state except DISS_MISS.
 */
using UnityEngine;

/// <summary>
/// PopupCommon
/// InOutAudio
/// BackKeyClickSystem
/// BackBlind
/// SuperBlind
/// PopupSystem
/// </summary>
public class UiPopup4 : MonoBehaviour {
    public UIPanel m_panel;
    public Transform m_body;
    public PAnimRoot m_animRoot;

    private FSM mFsm = new FSM();

    public bool useSuperBlind = true;
    public bool useBackKey = true;
    public bool useBackBlind = true;
    public bool isBackKeyToDissMiss = true;
    public bool useInOutAudio = true;

    /// <summary>
    /// Cached at Awake for the object and its transform.
    /// </summary>
    protected GameObject m_gameObejct;
    protected Transform m_tranform;

    private Updater m_updater;

    void Awake() {
        m_gameObejct = gameObject;
        m_tranform = transform;
        // The body is on while the animation root initialises and the optional Initlize clip
        // plays. Both the body and the popup are turned off at the end of Awake.
        m_body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        if (m_animRoot.Has("Initlize")) {
            // The optional Initlize clip sets the starting pose before everything is hidden.
            m_animRoot.Play("Initlize");
        }
        m_gameObejct.AddComponent<PPopupSystem>();

        // Added here and reused for every step. Clearing it in the Out_ callbacks cancels a booked
        // step.
        m_updater = m_gameObejct.AddComponent<Updater>();
        On_Awake();

        m_body.gameObject.SetActive(false);
        m_gameObejct.SetActive(false);
    }

    void OnDestroy() {
        On_Destroy();
    }

    public void In_BringIn() {

        // Only BRING_IN blocks opening, so a repeated In_BringIn on an open popup is ignored.
        if (mFsm.currentState != State.BRING_IN) {

            mFsm.ChangeState(State.BRING_IN, Out_BringIn);
            // The body stays off during this frame. BringIn_00 turns it on at an off-screen
            // position.
            m_body.gameObject.SetActive(false);
            gameObject.SetActive(true);

            if (useSuperBlind) {
                PUiSuperBlind.ins.BringIn(gameObject);
            }

            // The steps run in order: BringIn_00, then BringIn_01 a frame later, then BringIn_02
            // once the clip's length has passed.
            m_updater.Next(BringIn_00);
        }
    }

    private void BringIn_00() {

        if (useBackKey) {
            PBackKey.Ins.AddOnClose(m_panel.depth, In_DissMissByCancelSystem);
        }

        m_body.gameObject.SetActive(true);
        m_body.localPosition = new Vector3(100000, 0, 0);

        if (useInOutAudio) {
            PUi.ins.PlayAudioUiOpen();
        }

        On_BringInBefore();
        m_updater.Next(BringIn_01);
    }

    private void BringIn_01() {

        if (useBackBlind) {
            UiBackBlind.Ins.InBringIn(m_panel, In_DissMissByCancelSystem);
        }

        m_body.localPosition = Vector3.zero;
        m_animRoot.Play("BringIn");

        // BringIn_02 fires after the clip's length in real time. A length of zero runs it on the
        // next Updater tick.
        m_updater.Next(BringIn_02, m_animRoot.GetLength("BringIn"));
    }

    private void BringIn_02() {

        if (useSuperBlind) {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }
        On_BringInEnd();
    }

    private void Out_BringIn() {
        m_updater.Clear();
    }

    public virtual void In_DissMiss() {

        // Closing is accepted from any state but DISS_MISS, including before the first opening.
        if (mFsm.currentState != State.DISS_MISS) {
            mFsm.ChangeState(State.DISS_MISS, Out_DissMiss);
            DissMiss_00();
        }
    }

    private void DissMiss_00() {
        // Activates the object first, so the close steps and the Updater run even if the popup was
        // hidden.
        m_gameObejct.SetActive(true);
        if (useSuperBlind) {
            PUiSuperBlind.ins.BringIn(gameObject);
        }

        On_DissMissBefore();

        if (useInOutAudio) {
            PUi.ins.PlayAudioUiClose();
        }

        if (useBackBlind) {
            UiBackBlind.Ins.InDissMiss(m_panel);
        }

        m_animRoot.Play("DissMiss");
        // The back key is removed and the object is hidden only after the DissMiss clip's length.
        m_updater.Next(DissMiss_01, m_animRoot.GetLength("DissMiss"));
    }

    private void DissMiss_01() {

        if (useBackKey) {
            PBackKey.Ins.RemoveOnClose(In_DissMissByCancelSystem);
        }

        if (useSuperBlind) {
            PUiSuperBlind.ins.DissMiss(gameObject);
        }

        gameObject.SetActive(false);
        On_DissMissEnd();
    }

    private void Out_DissMiss() {
        m_updater.Clear();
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
    /// The click and the cancel hook always run. Closing follows only when isBackKeyToDissMiss is
    /// set.
    /// </summary>
    protected void In_DissMissByCancelSystem() {
        PUi.ins.PlayAudioClick();
        On_CancelAndDissMiss();
        
        if (isBackKeyToDissMiss) {
            In_DissMiss();
        }
    }

    protected virtual void On_Destroy() {
    }

    protected virtual void On_CancelAndDissMiss() {
    }

    protected virtual void On_Awake() {
    }
}
