using DG.Tweening;
using Jacovone.AssetBundleMagic;
using LowPolyWater;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Monetization;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Ins { get; private set; }

    public static bool isTestMap = false;
    public static int test_chapter = 1;
    public static int test_stage = 1;
    public static int test_background = 1;

    PFSM mFsm;

    public AudioClip clipResult;

    public GameLock minigameSizeUpLock = new GameLock();

    #region [Unity LifeCycle]

    private void Awake()
    {
        Application.targetFrameRate = 60;
        GameInfo.CurrentScene = SceneName.Game;

        Ins = this;

        mFsm = gameObject.AddComponent<PFSM>();
    }

    private void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }

        mFsm.ForceOut();

        DOTween.KillAll();
    }
     
    #endregion

    #region [Event]

    public void In_GoHome()
    {
        switch (mFsm.currentState)
        {
            case State.GM_PLAY:
            case State.GM_SEND_GAME_RESULT:
            case State.MINI_GAME:
                {
                    mFsm.ChangeState(State.GameScene_GoHome, StopAllCoroutines);

                    Co_GoHome();
                }
                break;

        }

    }

    void Co_GoHome()
    {
        if (mFsm.preState == State.MINI_GAME)
        {
            MiniGame1.ins.isIgnore_gameOver = true;
        }

        PUiSuperBlind.ins.BringIn(gameObject);

        UiSceneBlind.ins.In_BringIn(false, () => {
            SceneManager.LoadScene(SceneName.Main.ToString());
        });
    }

    internal void In_MiniGame()
    {
        if (mFsm.currentState == State.MINI_GAME) { return; }

        mFsm.ChangeState(State.MINI_GAME);

        HeartTimer_Pause();

        PGameCam.Ins.dominoObjectTracker.Stop();
        DominoCameraZoom.Ins.BackupCurrentSize();
        DominoCameraZoom.Ins.In_Stop();

        MiniGame1.ins.Play();
    }

    private void Co_Retry()
    {
        if (mFsm.preState == State.MINI_GAME)
        {
            MiniGame1.ins.isIgnore_gameOver = true;
        }

        PUiSuperBlind.ins.BringIn(gameObject);

        UiSceneBlind.ins.In_BringIn(false, () => {
            SceneManager.LoadScene(SceneName.Game.ToString());
        });
    }

    public void In_NextStage(int _nextChapter, int _nextStage)
    {
        switch (mFsm.currentState )
        {
            case State.GM_SEND_GAME_RESULT:
                mFsm.ChangeState(State.GameScene_Retry, StopAllCoroutines);

                LocalPlayer.ins.localDisk.SetSelectedStage(_nextChapter, _nextStage);
                LocalPlayer.ins.localDisk.SetSelectedChapter(_nextChapter);
                LocalPlayer.ins.SetStage(_nextChapter, _nextStage);

                Co_Retry();
                break;
        }
    }

    public void In_Retry()
    {
        switch (mFsm.currentState)
        {
            case State.GM_GAME_OVER:     
            case State.GM_PLAY:
            case State.GM_SEND_GAME_RESULT:
            case State.MINI_GAME:
                {
                    mFsm.ChangeState(State.GameScene_Retry, StopAllCoroutines);

                    Co_Retry();
                }
                break;

        }
    }

    #endregion

    #region [Initlize]

    private void Start()
    {
        if (LocalPlayer.ins == null)
        {
            In_EditorLogin();
            return;
        }

        In_Initlize();
    }

    void In_EditorLogin()
    {
        Chart_Lng.Ready();
        LocalPlayer.Ready();

        var reqLogin = new SData_Login();
        BackupLoginInfo.LoadFromLocal();

        reqLogin.SetInfo(BackupLoginInfo.userCode, BackupLoginInfo.snsKind, BackupLoginInfo.snsKey);
        NetManager.Get().Login_Send(reqLogin, (PResult _result) => {

            In_Initlize();
        });
    }

    public void In_Initlize()
    {
        switch (mFsm.currentState)
        {
            case State.None:
                mFsm.ChangeState(State.INITLIZE, StopAllCoroutines);
                StartCoroutine(Co_Initlize());
                break;
        }
    }

    public void In_Play()
    {
        if (mFsm.currentState == State.INITLIZE)
        {
            mFsm.ChangeState(State.GM_PLAY, StopAllCoroutines);

            StartCoroutine(Co_Play());
        }
        else if(mFsm.currentState == State.MINI_GAME)
        {
            mFsm.ChangeState(State.GM_PLAY, StopAllCoroutines);

            var manager = PlayManager.GetInstance(PlayerType.Local);
            BackgroundPack.ins.Show();
            DominoCameraZoom.Ins.SetTargetSizeByBackup();
            DominoCameraZoom.Ins.In_Play();
            PGameCam.Ins.FollowDominoObject(manager);
            PGameCam.Ins.dominoObjectTracker.SetPosForTarget();
            BGMBox.ins.PlayFadeIn();
            UiCombo.Ins.ScreenIn();
            UiBtnDash.ins.ScreenIn();
            UiMiniGameCoinGet.ins.In_DissMiss();

            UiSceneBlind.ins.DissMiss(()=> {

                HeartTimer_Rusme();
                manager.playerInfo.lastPlayObject.DominoPack.NextPack.HitManual();
            });
        }
    }

    public GamePlayerInfo mGamePlayerInfo = new GamePlayerInfo();
    public GamePlayerInfo CurrentPlayerInfo
    {
        get
        {
            return mGamePlayerInfo;
        }
    }

    void PlayManagerSetting(PlayerType type, GamePlayerInfo _playerInfo)
    {
        PlayManager.MakeInstance(type);
        GamePlayEvent.MakeInstance(type);

        PlayManager.GetInstance(type).Initlize(_playerInfo, LocalPlayer.ins.localDisk.difficulty);
    }

    IEnumerator Co_Initlize()
    {
        m_isTimeOver = false;
        m_isGameOver = false;

        Chart_Manager.IntilizeCommon();

        LocalPlayer.Ready();
        PUnityAds.Ready();
        PGameCam.Ins.Initlize();
        PUi.Ready();
        PGameSpeed.Ready();
        UiGameBlind.Ready();
        PBackKey.Ready();
        PUiSuperBlind.Ready();
        UiNetConnecting.Ready();
        UiSceneBlind.Ready();
        UiBackBlind.Ready();
        PSoundManager.Ready();
        UiExit.Ready();
        UiSetting.Ready();
        UiAsk.Ready();
        UiGetItem.Ready();


        UiSceneBlind.ins.In_BringIn(true, null);
        PUiSuperBlind.ins.BringIn(gameObject);

        yield return null;

        DOTween.SetTweensCapacity(500, 50);


        if (GamePlayerInfo.localPlayer == null)
        {
            GamePlayerInfo.MakeLocalPlayer();
        }


        if (isTestMap)
        {
            LocalPlayer.ins.SetStage(test_chapter, test_stage);
        }

        GuideBlinkIntegratedManagement.ins.Play();
        PlayManagerSetting(PlayerType.Local, GamePlayerInfo.localPlayer);

        Initlize_Stage();
        Initlize_Deco();

        GameEffect.Ins.Initlize(DominoPipeRoot.Ins.makeDominoNumber);
        DominoCameraZoom.Ins.In_Initlize();

        UiSystemMessage.Ins.Init();

        UiGoal.Ins.Initlize(DominoPipeRoot.Ins.TotalPackCount);

        UiBtnDash.ins.Initlize();
        UiBtnDash.ins.onDashCall += PlayManager.GetInstance(PlayerType.Local).OnDashCall;

        Resources.UnloadUnusedAssets();

        yield return null;

        UiBtnDash.ins.In_BringIn();

        GameBrake_Fog.Get().Play(PlayerType.Local);

        UiStage.ins.In_BringIn();
        UiGoal.Ins.In_BringIn();
        UiBtnOption.ins.In_BringIn();

        PBackKey.Ins.SetOnQuit(OnTryExit);

        In_Play();
    }

    void Initlize_Deco()
    {
        Initlize_Deco_Bat();
    }

    void Initlize_Deco_Bat()
    {
        var pipeRoot = PlayManager.GetInstance(PlayerType.Local).pipeRoot;
        var prefBat = Resources.Load<GameObject>("Domino/Deco/DominoDeco_Bat");
        for (var pack = pipeRoot.firstDominoPack.NextPack; pack!=null; pack = pack.NextPack)
        {
            if (pack.dominoObject.dominoType != DominoType.Stick)
            {
                continue;
            }

            if (!pack.DominoStick_unSafe.IsTouchDomino)
            {
                continue;
            }

            var bat = GameObject.Instantiate<GameObject>(prefBat, pack.transform);
            bat.transform.localPosition = Vector3.zero;
            bat.transform.localRotation = Quaternion.identity;
            bat.GetComponent<DominoDeco_Bat>().Initlize(pack, LocalPlayer.ins.selectedChapter);
        }
    }


    #region [Stage Init]
    private void Initlize_Stage()
    {
        Initlize_BackgroundPack();

        Initlize_MapSkin();

        BGMBox.ins.LoadBgm(LocalPlayer.ins.selectedChapter);
    }

    private void Initlize_MapSkin()
    {
        var objs = FindObjectsOfType<MapSkin_Base>();
        for(int i = 0; i < objs.Length; i++)
        {
            var one = objs[i];
            if(LocalPlayer.ins.inven_item.HasItem(one.skin_code))
            {
                one.Play();
                continue;
            }

            one.Stop();
        }
    }

    private void Initlize_BackgroundPack()
    {
        if(BackgroundPack.ins != null)
        {
            BackgroundPack.ins.Kill();
        }

        if (isTestMap)
        {
            BackgroundPack.Setting(test_background);
            return;
        }
        

        BackgroundPack.Setting(LocalPlayer.ins.selectedChapter);
    }



    #endregion

    #endregion

    
    #region [Heart Timer Pause]

    void HeartTimer_Pause()
    {
        var manager = PlayManager.GetInstance(PlayerType.Local);
        if (manager.heartTimer != null)
        {
            manager.heartTimer.Pause();
        }
    }

    void HeartTimer_AllStop()
    {
        var manager = PlayManager.GetInstance(PlayerType.Local);
        if (manager.heartTimer != null)
        {
            manager.heartTimer.In_Stop();
        }
    }

    void HeartTimer_Rusme()
    {
        var manager = PlayManager.GetInstance(PlayerType.Local);
        if (manager.heartTimer != null)
        {
            manager.heartTimer.Resume();
        }
    }


    #endregion

    #region [Domino]

    IEnumerator Co_Play()
    {
        UiDeviceStaus.ins.In_BringIn();
        yield return new WaitForSeconds(1.0f);

        UiGachaGuide.ins.In_BringIn();
        DominoRotationManager.Ins.In_Play();

        var manager = PlayManager.GetInstance(PlayerType.Local);

        PGameCam.Ins.FollowDominoObject(manager);

        PUiSuperBlind.ins.DissMiss(gameObject);
        UiSceneBlind.ins.DissMiss();

        BGMBox.ins.PlayFadeIn();

        yield return new WaitForSeconds(1.0f);
        {
            if (Start_Tutorial() == false)
            {
                yield return ShowStageChallenge();
            }
        }

        isStageClear = false;
        PlayManager.GetInstance(PlayerType.Local).In_Play();
    }

    bool Start_Tutorial()
    {
        if (Tutorial_1.HasTutorial())
        {
            Tutorial_1.Ready();
            Tutorial_1.ins.In_Play();
            return true;
        }
        else if (Tutorial_2.HasTutorial())
        {
            Tutorial_2.Ready();
            Tutorial_2.ins.In_Play();
            return true;
        }
        else if (Tutorial_3.HasTutorial())
        {
            Tutorial_3.Ready();
            Tutorial_3.ins.In_Play();
            return true;
        }
        else if (Tutorial_4.HasTutorial())
        {
            Tutorial_4.Ready();
            Tutorial_4.ins.In_Play();
            return true;
        }

        return false;
    }

    public bool isStageClear { get; private set; } = false;
    IEnumerator ShowStageChallenge()
    {
        UiGameBlind.ins.In_BringIn(this);
        StageChallenge.ins.SetMissionForSelect();
        UiStageChallenge.ins.In_BringIn();
        
        yield return new WaitWhile(() => UiStageChallenge.ins.IsActive());
        UiGameBlind.ins.In_DissMiss(this);

        UiStageChallengeSimple.ins.In_BringIn();
    }

    bool HasTutorial(int _selectedChapter, int _selectedStage)
    {
        if (TutorialSystem.IsTutorialStage(_selectedChapter, _selectedStage) == false)
        {
            return false;
        }

        var tutoKey = Const.FLAG_STAGE_TUTORIAL_WATCHED + _selectedStage;
        return LocalPlayer.ins.localDisk.HasFalg(tutoKey) == false;
    }

    void WatchedTutorial(int _selectedChapter, int _selectedStage)
    {
        if(_selectedChapter != 1)
        {
            return;
        }

        if(_selectedStage < 1 || _selectedStage > 4)
        {
            return;
        }

        var tutoKey = Const.FLAG_STAGE_TUTORIAL_WATCHED + _selectedStage;
        LocalPlayer.ins.localDisk.SetFlag(tutoKey);
    }



    #endregion

    #region [Retry]

    public void PauseGame()
    {
        if(m_isGameOver)
        {
            return;
        }

        if(PPopupSystem.popupCount > 0)
        {
            return;
        }

        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0.0f);
        UiPause.ins.In_BringIn((PResult _r)=> {
            PGameSpeed.ins.RemoveTimeAdjuster(this);
            switch (_r.code)
            {
                case UiPause.RESULT_HOME:
                    In_GoHome();
                    break;
                case UiPause.RESULT_RETRY:
                    In_Retry();
                    break;
                case UiPause.RESULT_CONTINUE:
                    break;
            }
        });
    }

    #endregion

    #region [Domino Event]
    private bool m_isTimeOver;

    void OnTryExit()
    {
        PauseGame();
    }

     

    #endregion


    #region [Pet Power. Hidden function.]

    public void UsePetEnergyPower()
    {
    }



    #endregion

    void OnGUI()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.Space))
        {
            PlayManager.GetInstance(PlayerType.Local).GameEnd_00(false);
        }
#endif
    }


    #region [Game End]

    SData_GameResult mSdata_gameResult;


    bool m_isGameOver;

    internal void In_GameEnd(bool _timeOver)
    {
        if (m_isGameOver) { return; }
        

        m_isTimeOver = _timeOver;
        if (m_isTimeOver)
        {
            isStageClear = false;
        }
        else
        {
            isStageClear = true;
        }

        switch (mFsm.currentState)
        {
            case State.GM_PLAY:
                mFsm.ChangeState(State.GM_GAME_OVER, Out_GameEnd);
                m_isGameOver = true;

                GuideBlinkIntegratedManagement.ins.Stop();

                HeartTimer_AllStop();
                StartCoroutine(In_GameEnd_02_Routine());
                break;
        }
    }

    void InActiveAllToy()
    {
        var manager = PlayManager.GetInstance(PlayerType.Local);
        manager.InActiveAllToy();
    }

    IEnumerator In_GameEnd_02_Routine()
    {
        UiGameBlind.ins.In_BringIn(this);

        if (m_isTimeOver)
        {
            UiGameOver.ins.In_BringIn();
            yield return new WaitForSecondsRealtime(1.5f);
        }


        UiCombo.Ins.Hide();
        UiStage.ins.In_DissMiss();
        UiGoal.Ins.In_DissMiss();
        UiStageChallengeSimple.ins.In_DissMiss();
        UiDeviceStaus.ins.In_DissMiss();
        UiBtnOption.ins.In_DissMiss();
        UiLife.Ins.In_DissMiss();
        UiBtnDash.ins.In_DissMiss();
        InActiveAllToy();

        PSoundManager.ins.StopBGM();
        PSoundManager.ins.PlayBgmFade(clipResult);

        DominoCameraZoom.Ins.SetOriginalSize(false);

        if(m_isTimeOver)
        {
            StartCoroutine(In_GameEnd_03_Routine());
        }
        else
        {
            GameCanvasViewer.ins.Play(()=> {

                StartCoroutine(In_GameEnd_03_Routine());
            });
        }
    }

    IEnumerator In_GameEnd_03_Routine()
    {
        GamePlayerInfo.localPlayer.SetGameResultData(
            LocalPlayer.ins.localDisk.difficulty,
            GetCoinChapterBased(LocalPlayer.ins.selectedChapter),
            MiniGame1.Get_Collected_Gold(),
            StageChallenge.ins.Get_Collected_Reward()
            );


        UiGameBlind.ins.In_DissMiss(this);
        UiResult.Ins.UpdateDisplay();
        UiTouchToSkip.ins.In_DissMiss();

        yield return null;

        CameraImageEffect.ins.In_Blind();

        UiResult.Ins.In_BringIn();
        if (m_isTimeOver)
        {
            UiGameOver.ins.In_DissMiss();
        }
    }

    public void _UiResult_GainCoinWithAds()
    {
        if (mFsm.currentState != State.GM_GAME_OVER)
        {
            Assert.AreEqual(
                State.GM_GAME_OVER,
                mFsm.currentState
                );
            return;
        }

        PUiSuperBlind.ins.BringIn(this.gameObject);
        PUnityAds.ins.ShowAd((PResult _result) => {

            PUiSuperBlind.ins.DissMiss(this.gameObject);
            if (_result.isSuccess == false)
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, null);
                return;
            }

            In_SendGameResult(true);

        });
    }

    public void _UiResult_GainCoin()
    {
        if(mFsm.currentState != State.GM_GAME_OVER)
        {
            Assert.AreEqual(
                State.GM_GAME_OVER,
                mFsm.currentState
                );
            return;
        }

        In_SendGameResult(false);
    }

    int GetCoinChapterBased(int _chapter)
    {
        return _chapter * 10;
    }

    void In_SendGameResult(bool _withAdsBonus)
    {
        if (mFsm.currentState != State.GM_GAME_OVER)
        {
            Assert.AreEqual(
                State.GM_GAME_OVER,
                mFsm.currentState
                );

            return;
        }

        mFsm.ChangeState(State.GM_SEND_GAME_RESULT);

        var coin = GamePlayerInfo.localPlayer.gold_total;
        if (_withAdsBonus)
        {
            coin = coin * Const.ADS_BONUS_GAMERESULT;
        }

        LocalPlayer.ins.wallet.PlusGold(coin);

        mSdata_gameResult = new SData_GameResult();
        mSdata_gameResult.chapter = LocalPlayer.ins.selectedChapter.ToString();
        mSdata_gameResult.stage = LocalPlayer.ins.selectedStage.ToString();
        mSdata_gameResult.gem = "0";
        mSdata_gameResult.gold = coin.ToString();
        mSdata_gameResult.score = GamePlayerInfo.localPlayer.totalScore.ToString();
        mSdata_gameResult.type = Const.MODE_STAGE;
        mSdata_gameResult.char_code = GamePlayerInfo.localPlayer.playCharacterId.ToString();

        In_SendGameResult_02();
    }

    void In_SendGameResult_02()
    {
        PUiSuperBlind.ins.BringIn(this.gameObject);
        UiNetConnecting.ins.BringIn(this);
        NetManager.Get().GameResult_Send(mSdata_gameResult, (PResult _result) => {
            UiNetConnecting.ins.DissMiss(this);
            PUiSuperBlind.ins.DissMiss(this.gameObject);

            if (_result.isSuccess == false)
            {
                UiAsk.Ins.In_BringIn_Message(Msg.Notice, _result.message, AskType.Yes, (AskResult _askResult) => {

                    In_SendGameResult_02();
                });
                return;
            }

            LocalPlayer.ins.inven_chapter.UpdateScore(mSdata_gameResult.score, mSdata_gameResult.chapter, mSdata_gameResult.stage);

            UiResult.Ins.Start_BringInMeneu();

            var itemData = GetItemData.Get(
                eItemCategory.Gold,
                0,
                int.Parse(mSdata_gameResult.gold)
                );

            UiGetItem.ins.In_BringIn(itemData, GameDesc.ItemGet_Reward(itemData),
                () => {
                });


        });
    }

    #endregion

    #region [Recycle]

    void Out_GameEnd()
    {
        if(GameCanvasViewer.ins != null)
        {
            GameCanvasViewer.ins.Stop();
        }
        
    }

    #endregion
}
