using System.Collections;
using UnityEngine;

/// <summary>
/// 뽑기 메뉴. 뽑기 버튼이 보석을 확인하고 서버에서 뽑고(cmd012), 값을 치르고, 뽑은 아이템을 주고 보여준다.
/// 뒤로 가기는 MainScene 메뉴로 나간다.
/// </summary>
public class UiGacha : MonoBehaviour
{
    public static UiGacha ins { get; private set; }

    /// <summary>
    /// 설정 차트에서 한 번 뽑는 보석 값의 이름.
    /// </summary>
    const string SETTING_GACHA_COST = "gacha_cost_gem";

    public PAnimRoot m_animRoot;
    public Transform m_body;
    public UIPanel m_panel;

    public UILabel m_lbCost;

    [Header("-마지막 뽑기")]
    public GameObject m_goResult;
    public UISprite m_resultIcon;
    public UILabel m_lbResultName;
    public UILabel m_lbResultValue;

    FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;
        m_body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Initlize()
    {
        m_lbCost.text = PUtil.ToMoney(GetCost());
        m_goResult.SetActive(false);
    }

    public static int GetCost()
    {
        return Chart_Setting.GetInt(SETTING_GACHA_COST);
    }

    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);

            m_animRoot.Play("BringIn");

            PBackKey.Ins.AddOnClose(m_panel.depth, Btn_Back);
        }
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }

    IEnumerator Co_DissMiss()
    {
        PBackKey.Ins.RemoveOnClose(Btn_Back);

        m_animRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

    void Btn_Back()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.In_Menu_ModeOrStage();
    }

    //===================================
    // 뽑기
    //===================================
    public void Btn_Gacha()
    {
        PUi.ins.PlayAudioClick();

        // 보석이 모자라면 서버가 거절하고, 그 글이 아래 Gacha_Result 에서 뜬다
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().Gacha_Send(Gacha_Result);
    }

    void Gacha_Result(PResult _result)
    {
        PUiSuperBlind.ins.DissMiss(gameObject);
        UiNetConnecting.ins.DissMiss(this);

        if (!_result.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
            return;
        }

        var d = _result.extraData as RData_Gacha;

        // 서버가 보석을 뺐으니 여기도 뺀다
        LocalPlayer.ins.wallet.MinusJem(GetCost());

        var _category = (eItemCategory)int.Parse(d.type);
        GiveItem(_category, d.valueInt);

        // 캐릭터는 value 가 캐릭터 id 이고 한 개를 받는다
        var _gameItem = _category == eItemCategory.Character
            ? GetItemData.Get(_category, d.valueInt, 1)
            : GetItemData.Get(_category, d.itemCodeInt, d.valueInt);

        UpdateResult(d, _gameItem);

        UiGetItem.ins.In_BringIn(_gameItem, GameDesc.ItemGet_Reward(_gameItem), null);
    }

    /// <summary>
    /// Gems and gold go into the wallet. A character or any other item is owned on the server, so the
    /// player's list is read again from it.
    /// </summary>
    void GiveItem(eItemCategory _category, int _value)
    {
        switch (_category)
        {
            case eItemCategory.Gem:
            case eItemCategory.Gold:
                LocalPlayer.ins.wallet.PlusMoney(_category, _value);
                break;
            case eItemCategory.Character:
                NetManager.Get().GetCharacterList_Send(_r => { });
                break;
            default:
                NetManager.Get().ItemList_Send(_r => { });
                break;
        }
    }

    /// <summary>
    /// item_code is the row of the gacha chart that was drawn.
    /// </summary>
    void UpdateResult(RData_Gacha _d, GetItemData _item)
    {
        var _chart = Chart_Gacha.dicData[_d.itemCodeInt];

        m_goResult.SetActive(true);
        m_resultIcon.spriteName = _chart.icon_name;
        m_lbResultName.text = Chart_Lng.Get(_chart.name_id);
        m_lbResultValue.text = PUtil.ToMoney(_item.value);
    }
}
