/*
 * Progress bar for dominoes hit during play. Initlize stores the total, resets the count and
 * subscribes once to onNewHitDominoPack; each hit pack adds one and redraws the bar. In_BringIn
 * and In_DissMiss run the enter and exit animations, calling PUiSuperBlind's DissMiss and BringIn
 * for this object around them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiGoal : MonoBehaviour {
    public static UiGoal Ins {
        get; private set;
    }

    public Transform mBody;
    public PAnimRoot m_animRoot;
    FSM mFsm = new FSM();

    #region Event
    [Header("-수동연결-")]
    public UISprite mUiGaolProgressBar;

    float mTotalDominoCount;
    float mPlayedDominoCount;

    bool mAddedEvent = false;

    #endregion

    #region Unity Function
    /// <summary>
    /// Activates the body, then hides this object until it is brought in.
    /// </summary>
    void Awake() {
        Ins = this;

        mBody.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        m_animRoot.Initlize();
    }

    void OnDestroy() {
        if(Ins == this) {
            Ins = null;
        }

        // Unsubscribes on destroy; the null check covers the event source being gone first.
        RevEvent();
    }

    #endregion

    #region 인터페이스
    public void Initlize(int totalCount) {
        mTotalDominoCount = totalCount;
        mPlayedDominoCount = 0;
        UpdateProgressBar();
        AddEvent();
    }

    public void In_BringIn() {
        State currentState = mFsm.currentState;

        if(currentState == State.NONE || currentState == State.DISS_MISS) {
            this.gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            PUiSuperBlind.ins.DissMiss(this.gameObject);
            StartCoroutine(Co_BringIn());
        }
    }

    IEnumerator Co_BringIn() {
        m_animRoot.Play("BringIn");
        yield return null;
    }
    #region Event
    void AddEvent() {
        // The flag keeps repeated Initlize calls from adding the handler twice.
        if(mAddedEvent) {
            return;
        }
        mAddedEvent = true;
        GamePlayEvent.Ins.onNewHitDominoPack += OnNewHitDominoPack;

    }

    void RevEvent() {
        if(!mAddedEvent) {
            return;
        }
        mAddedEvent = false;

        if(GamePlayEvent.Ins != null) {
            GamePlayEvent.Ins.onNewHitDominoPack -= OnNewHitDominoPack;
        }
    }

    void OnNewHitDominoPack(DominoPack pack) {
        mPlayedDominoCount++;
        UpdateProgressBar();
    }

    private void UpdateProgressBar() {
        mUiGaolProgressBar.fillAmount = CalProgressValue();
    }

    private float CalProgressValue() {
        // Played over total, clamped to 0..1: 3 of 12 packs gives 0.25, and more hits than the
        // total keep the bar full.
        return Mathf.Clamp01(mPlayedDominoCount / mTotalDominoCount);
    }
    #endregion

    public void In_DissMiss() {
        State currentState = mFsm.currentState;
        if(currentState == State.BRING_IN) {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss() {
        // The blind is brought in for the length of the exit animation and dismissed before the
        // object is hidden.
        PUiSuperBlind.ins.BringIn(this.gameObject);
        m_animRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
        PUiSuperBlind.ins.DissMiss(this.gameObject);
        this.gameObject.SetActive(false);
    }
    #endregion

}
