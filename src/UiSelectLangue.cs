using UnityEngine;

/// <summary>
/// 언어 선택 팝업 (옵션에서 연다). 고르면 LocalLanguage 에 저장하고 언어 파일을 다시 읽은 뒤,
/// 보이는 화면들의 글을 다시 채운다.
/// </summary>
public class UiSelectLangue : UiPopup5
{
    public static UiSelectLangue ins { get; private set; }

    [Header("-선택 표시")]
    public GameObject m_check_ko;
    public GameObject m_check_en;
    public GameObject m_check_jp;
    public GameObject m_check_cn;
    public GameObject m_check_id;
    public GameObject m_check_th;
    public GameObject m_check_vi;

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

    public void Initlize()
    {
        UpdateCheck();
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateCheck();
    }

    void UpdateCheck()
    {
        string _suffix = LocalLanguage.GetSuffixForPolicy();
        m_check_ko.SetActive(_suffix == "ko");
        m_check_en.SetActive(_suffix == "en");
        m_check_jp.SetActive(_suffix == "jp");
        m_check_cn.SetActive(_suffix == "cn");
        m_check_id.SetActive(_suffix == "id");
        m_check_th.SetActive(_suffix == "th");
        m_check_vi.SetActive(_suffix == "vi");
    }

    public void Btn_Korean()
    {
        SelectLanguage(SystemLanguage.Korean);
    }

    public void Btn_English()
    {
        SelectLanguage(SystemLanguage.English);
    }

    public void Btn_Japanese()
    {
        SelectLanguage(SystemLanguage.Japanese);
    }

    public void Btn_Chinese()
    {
        SelectLanguage(SystemLanguage.Chinese);
    }

    public void Btn_Indonesian()
    {
        SelectLanguage(SystemLanguage.Indonesian);
    }

    public void Btn_Thai()
    {
        SelectLanguage(SystemLanguage.Thai);
    }

    public void Btn_Vietnamese()
    {
        SelectLanguage(SystemLanguage.Vietnamese);
    }

    public void BtnClose()
    {
        In_DissMiss();
    }

    void SelectLanguage(SystemLanguage _language)
    {
        PUi.ins.PlayAudioClick();

        LocalLanguage.currentLanguage = _language;
        Chart_Lng.Ready();

        UpdateCheck();
        Refresh_VisibleTexts();

        In_DissMiss();
    }

    /// <summary>
    /// The screens fill their labels when they bring in, so the ones on screen (the option menu
    /// this opens from, its category title and the bottom menu) are brought in again.
    /// </summary>
    void Refresh_VisibleTexts()
    {
        if (UiOption.ins.gameObject.activeSelf)
        {
            UiOption.ins.In_DissMiss();
            UiOption.ins.In_BringIn();

            UiCategoryGuide.ins.In_DissMiss();
            UiCategoryGuide.ins.In_BringIn(State.MainScene_Option);
        }

        UiBottomMene.ins.Update_Language();
    }
}
