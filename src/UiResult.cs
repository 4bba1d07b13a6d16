/*
 * End-of-play result popup. UpdateDisplay fills the title, score, judgement counts, combo, dash
 * count and gold lines from the local player's data, then shows the coin buttons with the menu
 * hidden. The coin buttons only pass the choice on to GameManager. Start_BringInMeneu swaps in the
 * menu and shows Next Stage only after a clear, and only while a following stage exists within
 * chapterCount. Next Stage, Retry and Home each hand off to GameManager.
 */
using UnityEngine;

/// <summary>
/// 놀이 결과 : 점수, 판정, 콤보, 대시, 코인 (GamePlayerInfo.SetGameResultData 의 값).
/// 처음에는 코인 받기 버튼 (그냥 / 광고로 두 배) 만 있고, 결과를 보낸 뒤 (Start_BringInMeneu)
/// 다음 스테이지, 다시하기, 홈 버튼이 나온다.
/// </summary>
public class UiResult : UiPopup5
{
    public static UiResult Ins { get; private set; }

    /// <summary>
    /// 챕터 수
    /// </summary>
    public int chapterCount = 10;

    public UILabel lbTitle;
    public UILabel lbScore;
    public UILabel lbPerfect;
    public UILabel lbGood;
    public UILabel lbBad;
    public UILabel lbMiss;
    public UILabel lbMaxCombo;
    public UILabel lbDash;
    public UILabel lbGoldChapter;
    public UILabel lbGoldMiniGame;
    public UILabel lbGoldChallenge;
    public UILabel lbGoldTotal;

    public GameObject goGainCoin;
    public GameObject goMenu;
    public GameObject btnNextStage;

    [Header("-번역")]
    public UILabel m_lng_gain;
    public UILabel m_lng_gain_ads;
    public UILabel m_lng_next;
    public UILabel m_lng_retry;
    public UILabel m_lng_home;

    protected override void On_Awake()
    {
        base.On_Awake();
        Ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void UpdateDisplay()
    {
        Update_Lng();

        var info = GamePlayerInfo.localPlayer;
        var judge = info.judgeData;

        // STAGE CLEAR / TIME OVER
        lbTitle.text = GameManager.Ins.isStageClear ? Chart_Lng.Get(300) : Chart_Lng.Get(301);
        // Each line follows the same "label value" pattern, with money amounts formatted by
        // PUtil.ToMoney.
        lbScore.text = string.Format("{0} {1}", Chart_Lng.Get(302), PUtil.ToMoney(info.totalScore));
        lbPerfect.text = string.Format("{0} {1}", GameDesc.JudgeName(HitJudgeType.Perfect), judge.perfect);
        lbGood.text = string.Format("{0} {1}", GameDesc.JudgeName(HitJudgeType.Good), judge.good);
        lbBad.text = string.Format("{0} {1}", GameDesc.JudgeName(HitJudgeType.Bad), judge.bad);
        lbMiss.text = string.Format("{0} {1}", GameDesc.JudgeName(HitJudgeType.Miss), judge.miss);
        lbMaxCombo.text = string.Format("{0} {1}", Chart_Lng.Get(307), judge.maxCombo);
        lbDash.text = string.Format("{0} {1}", Chart_Lng.Get(308), info.GetDashUsedCount());
        lbGoldChapter.text = string.Format("{0} {1}", Chart_Lng.Get(309), PUtil.ToMoney(info.gold_chapter));
        lbGoldMiniGame.text = string.Format("{0} {1}", Chart_Lng.Get(310), PUtil.ToMoney(info.gold_miniGame));
        lbGoldChallenge.text = string.Format("{0} {1}", Chart_Lng.Get(311), PUtil.ToMoney(info.gold_stageChallenge));
        lbGoldTotal.text = string.Format("{0} {1}", Chart_Lng.Get(312), PUtil.ToMoney(info.gold_total));

        // Each call resets the popup to the coin step, so calling it after Start_BringInMeneu
        // hides the menu again.
        goGainCoin.SetActive(true);
        goMenu.SetActive(false);
    }

    private void Update_Lng()
    {
        m_lng_gain.text = Chart_Lng.Get(313);
        m_lng_gain_ads.text = Chart_Lng.Get(314);
        m_lng_next.text = Chart_Lng.Get(315);
        m_lng_retry.text = Chart_Lng.Get(316);
        m_lng_home.text = Chart_Lng.Get(317);
    }

    /// <summary>
    /// 결과를 보낸 뒤 : 코인 버튼 대신 메뉴
    /// </summary>
    public void Start_BringInMeneu()
    {
        goGainCoin.SetActive(false);
        goMenu.SetActive(true);

        int chapter, stage;
        // Only the return value matters here, and the out values are discarded.
        btnNextStage.SetActive(GameManager.Ins.isStageClear && GetNextStage(out chapter, out stage));
    }

    /// <summary>
    /// Advances from the selected chapter and stage. For example, chapter 3 at its last stage
    /// (STAGE_COUNT) gives chapter 4, stage 1. Chapter 10 at its last stage gives chapter 11, which
    /// fails the check while chapterCount is 10. Both out values are set even when the result is
    /// false.
    /// </summary>
    bool GetNextStage(out int _chapter, out int _stage)
    {
        _chapter = LocalPlayer.ins.selectedChapter;
        _stage = LocalPlayer.ins.selectedStage + 1;
        if (_stage > Inven_Chapter.STAGE_COUNT)
        {
            _chapter++;
            _stage = 1;
        }
        return _chapter <= chapterCount;
    }

    #region [Button]

    public void Btn_GainCoin()
    {
        GameManager.Ins._UiResult_GainCoin();
    }

    public void Btn_GainCoinWithAds()
    {
        GameManager.Ins._UiResult_GainCoinWithAds();
    }

    public void Btn_NextStage()
    {
        int chapter, stage;
        // The next stage is computed again from the current selection at click time, and
        // isStageClear is not checked here. The button is only shown after a clear.
        if (GetNextStage(out chapter, out stage))
        {
            GameManager.Ins.In_NextStage(chapter, stage);
        }
    }

    public void Btn_Retry()
    {
        GameManager.Ins.In_Retry();
    }

    public void Btn_Home()
    {
        // The stage select menu is handed to MainScene before leaving, so the main screen opens on
        // stage select.
        MainScene.Set_Menu_StartWith(State.MainScene_StageSelect);
        GameManager.Ins.In_GoHome();
    }

    #endregion
}
