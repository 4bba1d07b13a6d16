using UnityEngine;

/// <summary>
/// 놀이 중 소리 설정 창 (배경음 / 효과음 켜고 끄기). Ready 가 PUiRoot 아래에 한 번 만든다.
/// </summary>
public class UiSetting : UiPopup5
{
    public static UiSetting ins { get; private set; }

    public UILabel m_lng_title;
    public UILabel m_lng_bgm;
    public UILabel m_lng_effect;
    public UILabel lbBgm;
    public UILabel lbEffect;

    public static void Ready()
    {
        if (ins == null)
        {
            Instantiate(Resources.Load<GameObject>("Ui/UiSetting"), PUiRoot.Ins.transform);
        }
    }

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (ins == this)
        {
            ins = null;
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        m_lng_title.text = Chart_Lng.Get(319);
        m_lng_bgm.text = Msg.OPTION_BGM;
        m_lng_effect.text = Msg.OPTION_SOUND_EFFECT;

        lbBgm.text = PSoundManager.ins.muteBgm ? "OFF" : "ON";
        lbEffect.text = PSoundManager.ins.muteEffect ? "OFF" : "ON";
    }

    public void Btn_Bgm()
    {
        PSoundManager.ins.muteBgm = !PSoundManager.ins.muteBgm;
        UpdateDisplay();
    }

    public void Btn_Effect()
    {
        PSoundManager.ins.muteEffect = !PSoundManager.ins.muteEffect;
        UpdateDisplay();
    }

    public void Btn_Close()
    {
        In_DissMiss();
    }
}
