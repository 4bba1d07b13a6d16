/*
 * Ranking screen built on a fixed set of row items under the grid. Initlize collects the
 * UiRankItem children once, including inactive ones, and clears them. In_BringIn shows the panel,
 * draws the rank list NetManager last stored, plays the animation, registers the back handler and
 * requests a fresh stage-mode list. When the reply arrives, the display is redrawn on success and
 * isBringInEnd becomes true either way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiRank : MonoBehaviour
{
    public static UiRank ins { get; private set; }

    public PAnimRoot m_animRoot;
    public Transform m_body;
    public UIPanel m_panel;

    public GameObject m_resItem;
    public UIGrid m_grid;
    private List<UiRankItem> m_allItems = new List<UiRankItem>();

    private FSM mFsm = new FSM();

    [Header("-번역")]
    public UILabel m_lbRank;
    public UILabel m_lbID;
    public UILabel m_lbScore;

    public UILabel m_lbMyRank;

    void Awake()
    {
        ins = this;
        m_body.gameObject.SetActive(true);

        m_animRoot.Initlize();
        m_panel = GetComponent<UIPanel>();

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    internal void Initlize()
    {
        MakeItem_Six();
    }

    private void MakeItem_Six()
    {
        // Items are gathered only while the list is empty, so calling Initlize again does not add
        // duplicates.
        if (m_allItems.Count == 0)
        {
            var _allItems = m_grid.GetComponentsInChildren<UiRankItem>(true);
            foreach (var _uiRankItem in _allItems)
            {
                _uiRankItem.SetNullInfo();
                m_allItems.Add(_uiRankItem);
            }
        }
    }

    /// <summary>
    /// Set to false on each bring-in and to true when the rank reply arrives, whether it succeeded
    /// or failed.
    /// </summary>
    public bool isBringInEnd { get; private set; } //서버에서 우리 랭크를 받아올때까지 기다리기 위함

    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);

            isBringInEnd = false;

            // Despite its name, Co_BringIn is a plain method that runs synchronously here.
            Co_BringIn();
        }
    }

    private void Co_BringIn()
    {
        // The previously stored list is drawn at once, before the new request returns.
        UpdateDisplay();
        
        m_animRoot.Play("BringIn");

        PBackKey.Ins.AddOnClose(m_panel.depth, Btn_Back);

		RefreshRank();
    }

    private void RefreshRank()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().RankList_Send(Const.MODE_STAGE, _result =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if (_result.isSuccess)
            {
                RefreshRank_01();
            }
            isBringInEnd = true;
        });
    }
    private void RefreshRank_01()
    {
        UpdateDisplay();
    }

    private void UpdateDisplay()
    {
        SetRankItem();
        UpdateDisplay_RankItem();

        Update_Language();
    }

    private void Update_Language()
    {
        m_lbRank.text = Msg.RANK_RANK;
        m_lbID.text = Msg.RANK_ID;
        m_lbScore.text = Msg.RANK_SCORE;

        m_lbMyRank.text = Msg.RANK_MYRANK;
    }

    private void SetRankItem()
    {
        for (int i = 0; i < m_allItems.Count; i++)
        {
            // All rows are cleared first, so entries from a longer earlier list do not linger.
            m_allItems[i].SetNullInfo();
        }

        if (NetManager.last_rdata_rankList == null)
            return;

        var _list = NetManager.last_rdata_rankList.rank_list;
        if (_list.Count == 0)
            return;

        // The last entry always goes to the last row. With 4 entries, entry 3 fills the last row,
        // entries 0 to 2 fill rows 0 to 2, and rows 3 and 4 stay empty. With 10 entries, entries 5
        // to 8 are not shown.
        var _rank_me = _list[_list.Count - 1]; //나는 6번째에 고정이다
        // This indexes m_allItems, so Initlize must already have filled it.
        m_allItems[m_allItems.Count - 1].SetInfo(_rank_me);

        if (_list.Count == 1)
            return;

        for (int i = 0; i < _list.Count - 1; i++)
        {
            // Only the first five rows take list entries, because the last row is kept for the
            // final entry.
            if (i < 5)
            {
                m_allItems[i].SetInfo(_list[i]);
            }
        }
    }
    private void UpdateDisplay_RankItem()
    {
        for (int i = 0; i < m_allItems.Count; i++)
        {
            m_allItems[i].UpdateDisplay();
        }
    }
    private void Btn_Back()
    {
        // Back asks MainScene to switch to the mode or stage menu rather than dismissing this
        // screen directly.
        MainScene.ins.In_Menu_ModeOrStage();
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    private IEnumerator Co_DissMiss()
    {
        // The back handler is removed before the dismiss animation, so the key cannot fire again
        // while the screen closes.
        PBackKey.Ins.RemoveOnClose(Btn_Back);

        m_animRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }
}
