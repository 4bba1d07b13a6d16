/*
 * Shows the selected stage as "STAGE MODE chapter-stage" together with the player's stored score
 * for it. Awake registers the singleton and hides the object. In_BringIn is accepted only from
 * NONE or DISS_MISS: it shows the panel, plays BringIn, subscribes to on_ui_selectedStage and
 * fills the labels from UiGameStagePack's current stage. In_DissMiss is accepted only from
 * BRING_IN: it unsubscribes and hides the object once the DissMiss animation has had time to play.
 * Stage events that repeat the last chapter and stage are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiStageInfo : MonoBehaviour
{
    #region Public 변수
    public Transform        body;
    public UAnimRoot        uanimRoot;
    public UILabel          lbStage;
    public UILabel          lbScore;
    #endregion

    public static UiStageInfo ins { get; private set; }
    #region MonoBehaviour 기본

    private void Awake()
    {
        // ins is set before the object is deactivated, so callers can reach the hidden instance.
        // The body is forced active, so only the root toggles visibility.
        ins             = this;
        this.body.gameObject.SetActive(true);
        this.uanimRoot.Initlize();
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        // Clears the singleton only if it still points here, so a newer instance is not wiped.
        if (ins == this)
        {
            ins         = null;
        }
    }
    #endregion MonoBehaviour 기본

    public void Initlize()
    {
    }

    internal void In_BringIn()
    {
        var state       = this.fsm.currentState;

        if (state == State.NONE
            || state == State.DISS_MISS)
        {
            this.gameObject.SetActive(true);
            this.fsm.ChangeState(State.BRING_IN,
                StopAllCoroutines);


            this.uanimRoot.Play("BringIn");

            // Paired with the removal in Co_DissMiss. Because bring-in is refused while already in
            // BRING_IN, the handler is added once per showing.
            GameEvent.ins.on_ui_selectedStage += OnChangedStage;

            var currentStage = UiGameStagePack.ins.GetCurrentStage();
            // Fills the labels right away, because the event only reports later selections.
            if (currentStage != null)
            {
                OnChangedStage(currentStage.chapter, currentStage.subStage);
            }
        }
    }

    #region Fsm
    private FSM fsm = new FSM();
    #endregion Fsm

    public void In_DissMiss()
    {
        var state       = this.fsm.currentState;

        if (state == State.BRING_IN)
        {
            this.fsm.ChangeState(State.DISS_MISS,
                StopAllCoroutines);

            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_DissMiss()
    {
        GameEvent.ins.on_ui_selectedStage -= OnChangedStage;
        mLastChapter = -1;

        this.uanimRoot.Play("DissMiss");


        // The realtime wait ignores Time.timeScale, so the panel still hides while the game is
        // paused.
        yield return new WaitForSecondsRealtime(this.uanimRoot.GetLength("DissMiss"));

        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The -1 start values match no real stage, so the first OnChangedStage call after each opening
    /// fills the labels.
    /// </summary>
    private int mLastChapter = -1;
    private int mLastStage = -1;
    private void OnChangedStage(int _chapter, int _stage)
    {
        if (mLastChapter == _chapter
            && mLastStage == _stage)
        {
            return;
        }
        mLastChapter = _chapter;
        mLastStage = _stage;

        lbStage.text = string.Format("STAGE MODE {0}-{1}",
            mLastChapter, mLastStage);

        lbScore.text = string.Format(Msg.STAGE_INFO_MYSCORE,
            PUtil.ToMoney(
                LocalPlayer.ins.inven_chapter.GetScore(mLastChapter, mLastStage)));
        // BringIn replays on each real change, for example moving from 1-3 to 1-4, to mark the new
        // content.
        this.uanimRoot.Play("BringIn");
    }

}
