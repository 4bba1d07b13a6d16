/*
 * Drives the title scene from startup to loading the Main scene as a chain of steps, each calling
 * the next from its completion callback. Startup readies singletons and shows the background, and
 * a title animation leads to a tap prompt. The flow then fetches the language pack if needed and
 * runs Google sign-in and the server login. Server state and version checks, several server
 * fetches, in-app purchase setup and chart reading follow. Most network steps show the connecting
 * indicator while they wait; on failure they show the server message and retry the same step once
 * it is acknowledged.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points to this instance, so a newer
    /// instance's reference is not wiped.
    /// </summary>
    public static TitleScene Ins { get; private set; }
    private PFSM mFsm;
    public AudioClip clipBGM;
    /// <summary>
    /// Kept so a failed server login can resend exactly the same request from its retry callback.
    /// </summary>
    private SData_Login mLastSData_login;

    public GameObject backgroundObject;
    public GameObject m_titleAnim;

    public GameObject m_effectSakura;

    //-----------------------------------------------------
    //        Awake, OnDestory
    //-----------------------------------------------------
    void Awake()
    {
        // These frame rate and sleep settings are app-wide, so they remain after this scene
        // unloads.
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameInfo.CurrentScene = SceneName.Title;

        Ins = this;
        // The state machine is added at runtime so In_01_Initlize can check and switch its state.
        mFsm = gameObject.AddComponent<PFSM>();
    }
    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    void Start()
    {
        Analytics.CustomEvent("Domi Start");

        In_01_Initlize();
    }


    // 01 Initlize Local Data
    private void In_01_Initlize()
    {
        // Prevents a second initialisation while the state machine is already in INITLIZE.
        if (State.INITLIZE != mFsm.currentState)
        {
            mFsm.ChangeState(State.INITLIZE, StopAllCoroutines);
            StartCoroutine(Co_Initlize());
        }
    }

    // 02 서버 GoogleLogin
    private void In_Login()
    {
        // Loads any saved login info so that its stored kind can pick the sign-in path.
        BackupLoginInfo.LoadFromLocal();
        if (BackupLoginInfo.hasLoginInfo)
        {
            // GO is the kind In_GoogleSigIn_02 stores; every branch reaches In_GoogleSigIn, either
            // directly or through In_Login_Select, and an unknown kind is cleared first.
            switch (BackupLoginInfo.snsKind)
            {
                case "FA":
                case "KA":
                    In_Login_Select();
                    break;
                case "GO":
                    In_GoogleSigIn();
                    break;
                default:
                    BackupLoginInfo.Clear();
                    In_Login_Select();
                    break;
            }
        }
        else
        {
            In_Login_Select();
        }

    }

    private void In_Login_Select()
    {
        In_GoogleSigIn();
    }


    // 02-2
    private void In_ServerLogin(SData_Login _data)
    {
        mLastSData_login = _data;
        In_ServerLogin_01();
    }
    private void In_ServerLogin_01()
    {
        // The indicator is keyed by this object and is dismissed at the start of the callback,
        // before either branch runs.
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().Login_Send(mLastSData_login, (PResult _r) =>
        {
            UiNetConnecting.ins.DissMiss(this);
            if (_r.isSuccess)
            {
                // Saves the server-issued user code with the sns kind and key that were sent, so
                // In_GoogleSigIn_02 can reuse them on a later run.
                BackupLoginInfo.userCode = NetManager.last_rdata_login.user_code;
                BackupLoginInfo.snsKind = mLastSData_login.sns_kind;
                BackupLoginInfo.snsKey = mLastSData_login.sns_key;
                BackupLoginInfo.SaveLocal();

                LocalPlayer.ins.localDisk.LoadDataFromDisk();

                In_Check_ServerState();
            }
            else
            {
                // On failure the user can only acknowledge, and the same saved request is sent
                // again.
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_ServerLogin_01();
                });
            }
        });
    }

    // 05.1
    private void In_Check_ServerState()
    {
        // A closed server blocks progress: acknowledging reloads the Title scene, which restarts
        // the whole flow from Awake.
        if (NetManager.last_rdata_login.IsServerClosed())
        {
            // Close!!
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.SERVER_IS_CLOSED, AskType.Yes, _askResult =>
            {
                LoadTitleAgain();
            });
        }
        else
        {
            In_Version_Check();
        }
    }
    private void LoadTitleAgain()
    {
        SceneManager.LoadScene("Title");
    }


    // 05.2
    private void In_Version_Check()
    {
        // With a newer version the flow stops here; acknowledging opens the store URL and no
        // further step is called.
        if (NetManager.last_rdata_login.HasNewVersion())
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.NEW_VERSION_GO_DOWNLOAD, AskType.Yes, _askResult =>
            {
                Application.OpenURL(AppSetting.MARKET_DOMIDOMI);
            });
            return;
        }
        else
        {
            In_Refresh_GoogleIdToken();
        }
    }

    private void In_Refresh_GoogleIdToken()
    {
        UiNetConnecting.ins.BringIn(this);

        // Moves on to the token refresh once PFCM's Intlize calls back, whatever its result.
        PFCM.ins.Intlize((_r) =>
        {
            UiNetConnecting.ins.DissMiss(this);

            In_Refresh_GoogleIdToken_01();
        });
    }

    private void In_Refresh_GoogleIdToken_01()
    {
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().Refresh_GoogleIdToken_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_Server_ShopList();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_Refresh_GoogleIdToken();
                });
            }
        });
    }

    // 06
    private void In_Server_ShopList()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ShopList_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_Mpay_Login();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_Server_ShopList();
                });
            }
        });
    }

    // 06.1 In_Mpay_Login
    private void In_Mpay_Login()
    {
        UiNetConnecting.ins.BringIn(this);

        // The result is not checked, so the flow moves on to the nickname step either way.
        NetManager.Get().MpayLogin_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            In_MakeUserNickName();
        });
    }


    private void In_MakeUserNickName()
    {
        // Without a nickname, the nickname UI opens and chapter info is fetched from its
        // completion callback.
        if (LocalPlayer.ins.HasNickName())
        {
            In_Server_GetChapterInfo();
        }
        else
        {
            // OpenUI 
            UiNickName.ins.In_BringIn(() =>
            {
                In_Server_GetChapterInfo();
            });
        }
    }


    // 08
    private void In_Server_GetChapterInfo()
    {
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().GetChapterInfo_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_Server_GetCharacterList();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_Server_GetChapterInfo();
                });
            }
        });
    }

    // 09
    private void In_Server_GetCharacterList()
    {
        UiNetConnecting.ins.BringIn(this);

        NetManager.Get().GetCharacterList_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_Server_GetItemList();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_Server_GetCharacterList();
                });
            }
        });
    }
    private void In_Server_GetItemList()
    {
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().ItemList_Send(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_IAP_Initlize();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_Server_GetItemList();
                });
            }
        });
    }

    private void In_IAP_Initlize()
    {
        UiNetConnecting.ins.BringIn(this);

        // Purchaser.Ready runs before Purchaser.ins is accessed.
        Purchaser.Ready();
        Purchaser.ins.Initlize(_r =>
        {
            UiNetConnecting.ins.DissMiss(this);

            if (_r.isSuccess)
            {
                In_16_ReadChart();
            }
            else
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _r.message, AskType.Yes, _askResult =>
                {
                    In_IAP_Initlize();
                });
            }
        });
    }

    private void In_GoogleSigIn()
    {
        // PGoogleSigIn.Ready runs before ins is used; if the account is already signed in, the
        // interactive login is skipped.
        PGoogleSigIn.Ready();
        if (PGoogleSigIn.ins.isLogin)
        {
            In_GoogleSigIn_02();
        }
        else
        {
            UiNetConnecting.ins.BringIn(this);

            PGoogleSigIn.ins.In_Login(_result =>
            {
                UiNetConnecting.ins.DissMiss(this);
                if (_result.isSuccess)
                {
                    In_GoogleSigIn_02();
                }
                else
                {
                    UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, _askResult =>
                    {
                        In_GoogleSigIn();
                    });
                }
            });
        }
    }


    private void In_GoogleSigIn_02()
    {
        SData_Login data = new SData_Login();

        // Saved info is reused only when it is a GO entry with the same key as the current
        // account; otherwise it is cleared and the request is built with user code -1 and the
        // current key.
        if (BackupLoginInfo.hasLoginInfo)
        {
            if (BackupLoginInfo.IsSameInfo("GO", PGoogleSigIn.ins.snsKey))
            {
                data.SetInfo(
                    BackupLoginInfo.userCode,
                    BackupLoginInfo.snsKind,
                    BackupLoginInfo.snsKey
                    );
            }
            else
            {
                BackupLoginInfo.Clear();
                data.SetInfo("-1", "GO", PGoogleSigIn.ins.snsKey);
            }
        }
        else
        {
            data.SetInfo("-1", "GO", PGoogleSigIn.ins.snsKey);
        }
        // 서버 로그인
        In_ServerLogin(data);
    }

    /// <summary>
    /// Charts are read only after all server fetches and the purchase setup have succeeded, right
    /// before the scene is left.
    /// </summary>
    private void In_16_ReadChart()
    {
        // Resouce에서 Chart를 읽는다.
        Chart_Manager.IntilizeCommon();

        In_GoStageScene();
    }

    private void In_TapToStart()
    {
        // Tapping dismisses the prompt and starts the language-pack check, which leads into login.
        UiTapToStart.Ins.In_BringIn(() =>
        {
            UiTapToStart.Ins.In_DissMiss();

            In_Download_Lng();
        });
    }

    private void In_Download_Lng()
    {
        // Skips the download when a tutorial image bundle for the current suffix is already held,
        // and goes straight to login.
        if (ResourceManager.HasSameBundle(BundleType.TutorialImage, LocalLanguage.GetSuffixForPolicy()))
        {
            In_Login();
            return;
        }

        // 예전 번들 삭제
        ResourceManager.UnLoadBundle(BundleType.TutorialImage);

        UiTitleProcessing.ins.In_BringIn(Msg.DOWNLOAD_LANGUAGE_PACK);

        // The pack URL is built from the same suffix that the bundle is checked and stored under.
        string url = LocalLanguage.Get_CurrentLanguagePackURL();
        NetBundleDownloader.Get().StartDownload(url, AppSetting.TUTORIAL_DOWNLOAD_VERSION, In_Download_Lng_Processing, In_Download_Lng_Finish);
    }

    private void In_Download_Lng_Processing(float _processing)
    {
        // Example: progress 0.456 shows as 45.6%, and 0.05 shows as 05.0%.
        UiTitleProcessing.ins.In_BringIn(Msg.DOWNLOAD_LANGUAGE_PACK + (_processing * 100).ToString("00.0") + "%");
    }

    private void In_Download_Lng_Finish(PResult _result, AssetBundle _bundle)
    {
        UiTitleProcessing.ins.In_DissMiss();
        if (_result.isSuccess)
        {
            // Registers the bundle with the suffix it was downloaded for.
            ResourceManager.SetStatic_Bundle(BundleType.TutorialImage, _bundle, LocalLanguage.GetSuffixForPolicy());
            In_Login();
        }
        else
        {
            UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, askResult =>
            {
                In_Download_Lng();
            });
        }
    }

    private void In_GoStageScene()
    {
        // Shows the super blind and fades out the music, then loads Main from the scene blind's
        // completion callback.
        PUiSuperBlind.ins.BringIn(gameObject);
        PSoundManager.ins.BGM_FadeOut();
        UiSceneBlind.ins.In_BringIn(false, () =>
        {
            SceneManager.LoadScene("Main");
        });
    }



    private IEnumerator Co_Initlize()
    {
        // Readies the singletons that the later steps reach through ins.
        Chart_Lng.Ready();
        PUi.Ready();
        MPay.Ready();
        PBackKey.Ready();
        PUiSuperBlind.Ready();
        UiNetConnecting.Ready();
        PFCM.Ready();
        PSoundManager.Ready();
        UiBackBlind.Ready();
        UiAsk.Ready();
        UiSceneBlind.Ready();

        MPay.ins.SetAutoRefresh(false);
        PSoundManager.ins.BGM_FadeIn(clipBGM);
        PUiSuperBlind.ins.BringIn(gameObject);
        // The scene blind comes in here and is dismissed further down, which reveals the title
        // once loading finishes.
        UiSceneBlind.ins.In_BringIn(true, null);

        ShowBackground();

        // Waits one frame before readying LocalPlayer and one frame after it.
        yield return null;

        LocalPlayer.Ready();

        yield return null;
        // When the blind finishes, the super blind is released and the title animation begins.
        UiSceneBlind.ins.DissMiss(() =>
        {
            PUiSuperBlind.ins.DissMiss(gameObject);

            In_Title();
        });
    }

    void ShowBackground()
    {
        backgroundObject.SetActive(true);
        // Example: with orthographicSize 5 the background sits at local y -5, which is the bottom
        // edge of the view when its parent is centred on the camera.
        backgroundObject.transform.localPosition = new Vector3(0, -PGameCam.Ins.Cam.orthographicSize, 0);
    }

    private void In_Title()
    {
        StartCoroutine(Co_Title());
    }

    IEnumerator Co_Title()
    {
        m_titleAnim.SetActive(true);
        // Waits 0.8 s and then 2.4 s of unscaled time, 3.2 s in total, before the sakura effect,
        // then 1 s more before the tap prompt.
        yield return new WaitForSecondsRealtime(0.8f);
        yield return new WaitForSecondsRealtime(2.4f);
        m_effectSakura.SetActive(true);
        yield return new WaitForSecondsRealtime(1.0f);
        In_TapToStart();
    }

    private void Co_Initlize_()
    {
    }
}
