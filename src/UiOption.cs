/*
 * Options screen with toggles for BGM, sound effects, vibration and push alarm, account and
 * version labels, links, and a hidden cheat trigger. Awake finds its Body, PAnimRoot and UIPanel
 * itself and hides the root. Initlize draws every toggle and label. Each toggle button flips its
 * own source (PSoundManager, the local disk store, or the server preferences) and then redraws
 * only its own on/off pair. Showing and hiding are guarded by an FSM, and the back-key handler is
 * registered on show and removed when the dismiss begins.
 */
using System.Collections;
using UnityEngine;

public class UiOption : MonoBehaviour
{
    public static UiOption ins { get; private set; }

    private PAnimRoot mAnimRoot;
    private Transform mBody;
    private UIPanel mPanel;

    public UILabel m_lbAccount;
    public UILabel lbVersion;

    public GameObject sound_on;
    public GameObject sound_off;

    public GameObject vibe_on;
    public GameObject vibe_off;

    public GameObject bgm_on;
    public GameObject bgm_off;

    public static int m_versionTouch = 0;

    public GameObject m_push_on;
    public GameObject m_push_off;

    [Header("-번역 1")]
    public UILabel m_lng_bgm;
    public UILabel m_lng_soundEffect;
    public UILabel m_lng_vibrator;
    public UILabel m_lng_pushAlram;

    [Header("-번역 2")]
    public UILabel m_lng_account;
    public UILabel m_lng_serivceCenter;

    public UILabel m_lng_help;
    public UILabel m_lng_language;
    public UILabel m_lng_community;

    public UILabel m_lng_termsOfService;
    public UILabel m_lng_privacy;
    public UILabel m_lng_logOut;

    private FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;

        // transform.Find searches only direct children, so the prefab needs a child named exactly
        // "Body".
        mBody = transform.Find("Body");
        mBody.gameObject.SetActive(true);

        mAnimRoot = GetComponentInChildren<PAnimRoot>();
        mAnimRoot.Initlize();

        mPanel = GetComponent<UIPanel>();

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
        // In_BringIn does not call this, so toggles show state from Initlize onward plus each
        // button's own redraw.
        UpdateSetting();

        Update_Version();
        Update_Account();
    }

    private void Update_Account()
    {
        m_lbAccount.text = LocalPlayer.ins.email;
    }

    private void Update_Version()
    {
        lbVersion.text = string.Format("VER {0}", AppSetting.BUNDLE_VERSION);
    }

    private void UpdateSetting()
    {
        UpdateSetting_BGM();
        UpdateSetting_Sound();
        UpdateSetting_Vibration();
        UpdateSetting_PushAlram();
    }
    private void UpdateSetting_Sound()
    {
        // Each toggle is a pair of objects with exactly one active, driven by one boolean.
        sound_off.SetActive(PSoundManager.ins.muteEffect);
        sound_on.SetActive(!PSoundManager.ins.muteEffect);
    }
    private void UpdateSetting_Vibration()
    {
        vibe_on.SetActive(LocalPlayer.ins.localDisk.IsVibrationOn());
        vibe_off.SetActive(!LocalPlayer.ins.localDisk.IsVibrationOn());
    }
    private void UpdateSetting_BGM()
    {
        bgm_off.SetActive(PSoundManager.ins.muteBgm);
        bgm_on.SetActive(!PSoundManager.ins.muteBgm);
    }
    public void Btn_Sound_Toggle()
    {
        PSoundManager.ins.muteEffect = !PSoundManager.ins.muteEffect;
        UpdateSetting_Sound();

    }
    public void Btn_Vibration_Toggle()
    {
        // The current vibration setting is read from the local disk store and the opposite is
        // written back before the pair is redrawn.
        if (LocalPlayer.ins.localDisk.IsVibrationOn())
        {
            LocalPlayer.ins.localDisk.SetVibration(false);
        }
        else
        {
            LocalPlayer.ins.localDisk.SetVibration(true);
        }

        UpdateSetting_Vibration();
    }

    public void Btn_Version()
    {
        // The counter is static, so taps add up across openings of this screen. Only the third tap
        // triggers the cheat; the fourth and later taps fail the equality test and do nothing.
        m_versionTouch++;

        if (m_versionTouch == 3)
        {
            CheatOn();
        }
    }

    private void CheatOn()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().Send_Cheat(CheatOn_Result);
    }
    /// <summary>
    /// The blind and overlay are released whatever the result, and only success shows a notice, so
    /// a failure closes silently.
    /// </summary>
    private void CheatOn_Result(PResult _result)
    {
        PUiSuperBlind.ins.DissMiss(gameObject);
        UiNetConnecting.ins.DissMiss(this);

        if(_result.isSuccess)
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.SUCCESS, AskType.Yes, null);
        }
    }

    /// <summary>
    /// 푸쉬 알람 버튼 클릭
    /// </summary>
    public void Btn_Push_Alarm_Toggle()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        UiNetConnecting.ins.BringIn(this);

        // The target is the opposite of the push flag from the last login response.
        bool _targetPushIsOn = !NetManager.last_rdata_login.IsPushOn();

        var _data = new SData_Game_Preferences();
        _data.SetInfo(_targetPushIsOn);

        NetManager.Get().Send_Game_Preferences(_data, _r =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);
            UiNetConnecting.ins.DissMiss(this);

            if(_r.isSuccess)
            {
                // The redraw reads last_rdata_login again rather than using _targetPushIsOn.
                UpdateSetting_PushAlram();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, null);
            }
        });
    }

    private void UpdateSetting_PushAlram()
    {
        m_push_on.SetActive(NetManager.last_rdata_login.IsPushOn());
        m_push_off.SetActive(!NetManager.last_rdata_login.IsPushOn());
    }

    //==================
    public void Btn_BGM_Toggle()
    {
        PSoundManager.ins.muteBgm = !PSoundManager.ins.muteBgm;
        UpdateSetting_BGM();
    }
    public void Btn_Contact()
    {
        ContactMail.SendContactMail();
    }
    public void Btn_ChangeLangue()
    {
        UiSelectLangue.ins.In_BringIn();
    }

    public void Btn_TermsOfService()
    {
        PopupWebView.FullWebView(GameSetting.GetUrlTermsOfService());
    }

    public void Btn_PrivacyPolicy()
    {
        PopupWebView.FullWebView(GameSetting.GetUrlPrivacyPolicy());
    }
    public void Btn_LogOut()
    {
        MainScene.ins.LogOut();
    }

    //===================================
    // 입장 퇴장
    //===================================
    #region Bring In, Dissmiss
    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            // The FSM change comes first, so a second In_BringIn while shown is ignored.
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);

            Update_BringIn();
            mAnimRoot.Play("BringIn");

            // The back handler is registered with this panel's depth and removed again at the
            // start of Co_DissMiss.
            PBackKey.Ins.AddOnClose(mPanel.depth, On_Back);
        }
    }

    /// <summary>
    /// Labels are refilled on every bring-in, so a language chosen from this screen shows the next
    /// time it opens.
    /// </summary>
    private void Update_BringIn()
    {
        //다국어
        m_lng_bgm.text = Msg.OPTION_BGM;
        m_lng_soundEffect.text = Msg.OPTION_SOUND_EFFECT;
        m_lng_vibrator.text = Msg.OPTION_VIBRATOR;
        m_lng_pushAlram.text = Msg.OPTION_PUSH_ALRAM;

        m_lng_account.text = Msg.OPTION_ACCOUNT;
        m_lng_serivceCenter.text = Msg.OPTION_SERVICE_CENTER;
        m_lng_help.text = Msg.OPTION_HELP;
        m_lng_language.text = Msg.OPTION_LANGUAGE;
        m_lng_community.text = Msg.OPTION_COMMUNITY;
        m_lng_termsOfService.text = Msg.OPTION_TERMS_OF_SERVICE;
        m_lng_privacy.text = Msg.OPTION_PRIVACY;
        m_lng_logOut.text = Msg.OPTION_LOGOUT;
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
        // The handler is removed before the animation, so the back key cannot fire during the
        // dismiss.
        PBackKey.Ins.RemoveOnClose(On_Back);

        mAnimRoot.Play("DissMiss");
        // The wait uses unscaled time, so the dismiss finishes even when the time scale is slowed.
        yield return new WaitForSecondsRealtime(mAnimRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Back does not dismiss this screen directly but asks MainScene to switch to the mode or stage
    /// menu.
    /// </summary>
    private void On_Back()
    {
        PUi.ins.PlayAudioClick();
        MainScene.ins.In_Menu_ModeOrStage();
    }

    public void Btn_Tutorial()
    {
        // Ready is called before ins is used.
        UiTutorial.Ready();
        UiTutorial.ins.In_BringIn();
    }
    #endregion
}
