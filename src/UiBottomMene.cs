/*
 * Bottom menu bar of the main screen. Each button plays a click sound and asks MainScene to switch
 * menus. ChangeMenu turns on at most one of the five selection markers to match a menu state, and
 * State.NULL turns them all off. Awake keeps the instance and leaves the bar hidden. Initlize then
 * shows the bar, clears the selection, fills the labels and plays BringIn. Update_Language can be
 * called again by itself to refill the labels after the language changes.
 */
using UnityEngine;

/// <summary>
/// 메인 화면 하단 메뉴. 버튼이 MainScene 의 메뉴를 바꾸고, MainScene 은 메뉴가 바뀔 때마다
/// ChangeMenu 로 선택 표시를 맞춘다.
/// </summary>
public class UiBottomMene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. OnDestroy clears it only while it still points at this instance, so destroying
    /// an older copy does not wipe a newer one.
    /// </summary>
    public static UiBottomMene ins { get; private set; }

    public Transform body;
    public PAnimRoot animRoot;

    [Header("-선택 표시")]
    public GameObject m_sel_stage;
    public GameObject m_sel_shop;
    public GameObject m_sel_gacha;
    public GameObject m_sel_rank;
    public GameObject m_sel_option;

    [Header("-번역")]
    public UILabel m_lbStage;
    public UILabel m_lbShop;
    public UILabel m_lbGacha;
    public UILabel m_lbRank;
    public UILabel m_lbOption;

    FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;
        // Body is left active and only the root is hidden, so activating the root later is enough
        // to show the bar.
        body.gameObject.SetActive(true);
        animRoot.Initlize();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// 메인 씬 진입 때 한 번. 메뉴를 보이고 아무 것도 선택되지 않은 상태로 둔다.
    /// </summary>
    public void Initlize()
    {
        // Nothing in this class moves mFsm out of BRING_IN, so only the first call shows the bar.
        // Later calls do nothing and do not restart the animation.
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, null);
            gameObject.SetActive(true);
            ChangeMenu(State.NULL);
            Update_Language();
            animRoot.Play("BringIn");
        }
    }

    public void Update_Language()
    {
        m_lbStage.text = Msg.Category_MainSceneStageSelect;
        m_lbShop.text = Msg.Category_MainSceneShop;
        m_lbGacha.text = Msg.Category_MainSceneGacha;
        m_lbRank.text = Msg.Category_MainSceneRank;
        m_lbOption.text = Msg.Category_MainSceneOption;
    }

    public void ChangeMenu(State _menu)
    {
        // The stage marker covers both StageSelect and ModeSelect because Btn_Stage goes through
        // In_Menu_ModeOrStage, which can land on either one.
        m_sel_stage.SetActive(_menu == State.MainScene_StageSelect || _menu == State.MainScene_ModeSelect);
        m_sel_shop.SetActive(_menu == State.MainScene_Shop);
        m_sel_gacha.SetActive(_menu == State.MainScene_Gacha);
        m_sel_rank.SetActive(_menu == State.MainScene_Ranking);
        m_sel_option.SetActive(_menu == State.MainScene_Option);
    }

    //===================================
    // 버튼
    //===================================
    public void Btn_Stage()
    {
        PUi.ins.PlayAudioClick();
        // Unlike the other buttons, this one does not name a menu state, so the stage marker has
        // to match two states.
        MainScene.ins.In_Menu_ModeOrStage();
    }

    public void Btn_Shop()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.MenuChange(State.MainScene_Shop);
    }

    public void Btn_Gacha()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.MenuChange(State.MainScene_Gacha);
    }

    public void Btn_Rank()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.MenuChange(State.MainScene_Ranking);
    }

    public void Btn_Option()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.MenuChange(State.MainScene_Option);
    }
}
