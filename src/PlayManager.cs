/*
 * Runs one player's round as a state machine that goes from NULL through INITLIZE and PLAY to
 * STOP, with one manager for each PlayerType. Initlize builds the parts and In_Play starts them.
 * After that, touches come in through Update or In_Touch, the dominoes report progress through
 * OnNewHitPack and OnStickStrike, and HeartTimer drains life through OnHeartTimer. Touch judges go
 * through Judge and dash breaks go through OnBrakeStickByDash; both change the shared
 * GamePlayerInfo and fire onJudged. A life of zero and reaching the last pack both lead to
 * GameEnd_00.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 한 플레이어의 놀이를 묶는 중심.
/// 도미노 줄(pipeRoot), 달리는애(runner), 체력 타이머(heartTimer) 를 만들고
/// 터치 판정, 체력, 대시, 끝을 처리해서 화면과 GameManager 에 넘긴다.
///
/// 판정 : 터치 막대(IsTouchDomino) 는 앞 막대가 닿아도 터치가 없으면 쓰러지지 않고 기다린다.
///  - 닿기 전에 터치 : 닿을 때까지 남은 시간으로 Perfect/Good/Bad, 그보다 이르면 Miss (허공 터치)
///  - 기다리는 중 터치 : 닿은 뒤 지난 시간으로 Perfect/Good, 늦으면 Bad
/// </summary>
public class PlayManager : MonoBehaviour
{
    #region [Instance]

    /// <summary>
    /// MakeInstance overwrites any entry already stored for a type and leaves the older object
    /// alive. GetInstance returns null for a type that was never made or has been removed.
    /// </summary>
    static Dictionary<PlayerType, PlayManager> mDicInstance = new Dictionary<PlayerType, PlayManager>();

    public static void MakeInstance(PlayerType type)
    {
        var go = new GameObject("PlayManager_" + type);
        var manager = go.AddComponent<PlayManager>();
        manager.onwer = type;

        mDicInstance[type] = manager;
    }

    public static PlayManager GetInstance(PlayerType type)
    {
        PlayManager manager;
        if (mDicInstance.TryGetValue(type, out manager))
        {
            return manager;
        }
        return null;
    }

    void OnDestroy()
    {
        PlayManager manager;
        // The identity check stops a replaced manager, when it is destroyed later, from removing
        // the newer manager's entry for the same type.
        if (mDicInstance.TryGetValue(onwer, out manager) && manager == this)
        {
            mDicInstance.Remove(onwer);
        }
    }

    #endregion

    #region [Setting]

    /// <summary>
    /// These are the judge windows in seconds, read in ReadSetting. In_Touch uses mJudgeBad as the
    /// earliest an early touch may come before the strike and still count; anything earlier is a
    /// Miss.
    /// </summary>
    float mJudgePerfect;
    float mJudgeGood;
    float mJudgeBad;
    int mDashEnergyPerfect;
    int mDashEnergyGood;
    /// <summary>
    /// mDashStickCount is multiplied by the stored dash count in OnDashCall to get how many sticks
    /// one dash covers.
    /// </summary>
    int mDashStickCount;

    void ReadSetting()
    {
        mJudgePerfect = Chart_Setting.GetFloat("play_judge_perfect");
        mJudgeGood = Chart_Setting.GetFloat("play_judge_good");
        mJudgeBad = Chart_Setting.GetFloat("play_judge_bad");
        mDashEnergyPerfect = Chart_Setting.GetInt("play_dash_energy_perfect");
        mDashEnergyGood = Chart_Setting.GetInt("play_dash_energy_good");
        mDashStickCount = Chart_Setting.GetInt("play_dash_stick_count");
    }

    #endregion

    public PlayerType onwer { get; private set; }
    public GamePlayerInfo playerInfo { get; private set; }
    public Difficulty difficulty { get; private set; }
    public DominoPipeRoot pipeRoot { get; private set; }
    public HeartTimer heartTimer { get; private set; }
    public Runner runner { get; private set; }

    public bool isTimeOver { get; private set; }

    /// <summary>
    /// Each event starts with an empty delegate, so it can be raised without a null check.
    /// </summary>
    public event Action<HitJudgeType, DominoStick> onJudged = delegate { };
    public event Action onDashStart = delegate { };
    public event Action<PlayManager> onGameEnd = delegate { };

    /// <summary>
    /// 튜토리얼이 잡고 있으면 화면 터치를 판정하지 않는다.
    /// </summary>
    public GameLock touchLock = new GameLock();

    /// <summary>
    /// Initlize runs only from NULL, In_Play only from INITLIZE and GameEnd_00 only from PLAY.
    /// Touches, strikes, heart damage and dashes are ignored outside PLAY.
    /// </summary>
    FSM mFsm = new FSM();

    Runner_FollowDomino mRunnerFollow;
    Runner_LandInteraction mLandInteraction;
    DominoTargetBox mTargetBox;
    DominoStarter mStarter;

    /// <summary>
    /// A touch pack that a stick has reached and that now waits for a touch, with the Time.time
    /// when the wait began. Lateness is measured from that time, in scaled time.
    /// </summary>
    DominoPack mWaitingPack;
    float mWaitStartTime;

    public bool isPlaying
    {
        get
        {
            return mFsm.currentState == State.PLAY;
        }
    }

    #region [Initlize]

    public void Initlize(GamePlayerInfo _playerInfo, Difficulty _difficulty)
    {
        if (mFsm.currentState != State.NULL)
        {
            return;
        }
        mFsm.ChangeState(State.INITLIZE);

        ReadSetting();

        playerInfo = _playerInfo;
        playerInfo.playerManager = this;
        difficulty = _difficulty;

        // 지난 판의 값 지우기
        playerInfo.lastPlayObject = null;
        playerInfo.lastDominoObject_stickOrToy = null;
        playerInfo.judgeData.ResetData();
        playerInfo.SetDashUsedCount(0);
        playerInfo.dashCount = 0;
        playerInfo.dashEnergy = 0;
        playerInfo.SetLife(Chart_Setting.GetFloat("play_life_max"), difficulty);

        // 도미노 줄
        var stageData = StageData.Load(LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage);
        pipeRoot = DominoPipeRoot.Make(this, stageData, Vector3.zero);

        // 체력 타이머
        heartTimer = gameObject.AddComponent<HeartTimer>();
        heartTimer.Initlize(this, Chart_Setting.GetFloat("play_heart_interval"), Chart_Setting.GetFloat("play_heart_damage"));

        // 달리는애
        var first = pipeRoot.GetFirstDominoPackInFirstPipe();
        runner = new GameObject("Runner").AddComponent<Runner>();
        runner.playerInfo = playerInfo;
        runner.In_Initlize(onwer, playerInfo.playCharacterId);
        // The runner is placed at the first pack's hit bottom and hidden, and the target box
        // starts at the same point with the first pack's rotation.
        runner.SetPosition(first.dominoObject.GetHitBottom());
        runner.In_Hide();

        mRunnerFollow = Runner_FollowDomino.Get(runner.gameObject);
        mRunnerFollow.Initlize(runner);
        mLandInteraction = Runner_LandInteraction.Get(runner.gameObject);

        mTargetBox = new GameObject("DominoTargetBox").AddComponent<DominoTargetBox>();
        mTargetBox.Initlize(playerInfo.playCharacterId, this, first.dominoObject.GetHitBottom(), first.GetPackRotation());

        // 시작 장치
        mStarter = new GameObject("DominoStarter").AddComponent<DominoStarter_Basic>();
        mStarter.Initlize(onwer);
    }

    #endregion

    #region [Play]

    public void In_Play()
    {
        if (mFsm.currentState != State.INITLIZE)
        {
            return;
        }
        mFsm.ChangeState(State.PLAY);

        isTimeOver = false;

        UiLife.Ins.Initlize(playerInfo);
        UiLife.Ins.In_BringIn();
        UpdateLifeItems();

        mLandInteraction.In_Play(playerInfo);
        mTargetBox.Play();
        heartTimer.In_Play();

        mStarter.Play();
    }

    void Update()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        // 튜토리얼이 잡고 있거나, 멈춤/창이 떠 있을 때의 터치는 판정하지 않는다.
        if (touchLock.isLock || Time.timeScale <= 0 || PPopupSystem.anyPopupActive)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            In_Touch();
        }
    }

    /// <summary>
    /// 화면 터치 (튜토리얼은 직접 부른다)
    /// </summary>
    public void In_Touch()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        // 대시 중이거나 아직 도미노가 쓰러지기 전
        if (runner.IsDash || playerInfo.lastPlayObject == null)
        {
            return;
        }

        // 기다리는 터치 막대
        if (mWaitingPack != null)
        {
            // The wait is cleared before Judge, and the pack is hit only if Judge did not end the
            // game by emptying life. For example, with a perfect window of 0.1, a touch 0.06 after
            // the strike is Perfect.
            var pack = mWaitingPack;
            mWaitingPack = null;

            var judge = JudgeByTime(Time.time - mWaitStartTime);
            Judge(judge, pack.DominoStick_unSafe);
            if (mFsm.currentState == State.PLAY)
            {
                pack.HitManual();
            }
            return;
        }

        // target stays null when no touch pack lies ahead, and in that case the Miss below carries
        // no stick.
        DominoPack target;
        float time;
        // An early touch within mJudgeBad gets a preJudge, so OnStickStrike later hits that pack
        // at once instead of waiting. For example, with good at 0.2 and bad at 0.3, a touch 0.25
        // early is Bad, while one 0.4 early is a Miss.
        if (FindNextTouchPack(out target, out time) && time <= mJudgeBad)
        {
            target.preJudge = JudgeByTime(time);
            Judge(target.preJudge, target.DominoStick_unSafe);
            return;
        }

        // 허공 터치
        Judge(HitJudgeType.Miss, target != null ? target.DominoStick_unSafe : null);
    }

    /// <summary>
    /// 지금 쓰러지는 막대부터 아직 판정받지 않은 다음 터치 막대와, 거기에 닿을때까지 남은 시간
    /// </summary>
    public bool FindNextTouchPack(out DominoPack _target, out float _time)
    {
        // These defaults are returned on every false path: no target, and the largest float as the
        // time.
        _target = null;
        _time = float.MaxValue;

        var stick = playerInfo.lastPlayObject as DominoStick;
        if (stick == null)
        {
            return false;
        }

        // The speed is floored so the division below can never divide by zero.
        float speed = Mathf.Max(0.0001f, DominoRotationManager.Ins.dominoStickRotSpeed);
        // The angle left to turn adds up: the falling stick's remainAngle plus the strikeAngle of
        // each stick in between. For example, remainAngle 30, one stick between with strikeAngle
        // 60, and speed 180 give (30 + 60) / 180 = 0.5.
        float angle = stick.remainAngle;

        for (var pack = stick.DominoPack.NextPack; pack != null; pack = pack.NextPack)
        {
            if (pack.isHit)
            {
                return false;
            }

            if (pack.IsTouchPack && pack.preJudge == HitJudgeType.Null)
            {
                _target = pack;
                _time = angle / speed;
                return true;
            }

            var next = pack.DominoStick_unSafe;
            // A pack without a stick has no strike angle to add, so the search stops without
            // predicting past it. The search also stops at any pack already hit.
            if (next == null)
            {
                return false;
            }
            angle += next.strikeAngle;
        }
        return false;
    }

    /// <summary>
    /// 기다리는 터치 막대 (없으면 null)
    /// </summary>
    public DominoPack waitingPack
    {
        get
        {
            return mWaitingPack;
        }
    }

    internal HitJudgeType JudgeByTime(float _time)
    {
        // Early and late touches count alike. This never returns Miss, because everything past the
        // good window is Bad; callers decide a Miss themselves.
        _time = Mathf.Abs(_time);
        if (_time <= mJudgePerfect)
        {
            return HitJudgeType.Perfect;
        }
        if (_time <= mJudgeGood)
        {
            return HitJudgeType.Good;
        }
        return HitJudgeType.Bad;
    }

    internal void Judge(HitJudgeType _type, DominoStick _stick)
    {
        var judgeData = playerInfo.judgeData;
        switch (_type)
        {
            case HitJudgeType.Perfect:
                judgeData.perfect++;
                judgeData.combo++;
                playerInfo.dashEnergy += mDashEnergyPerfect;
                break;
            case HitJudgeType.Good:
                judgeData.good++;
                judgeData.combo++;
                playerInfo.dashEnergy += mDashEnergyGood;
                break;
            case HitJudgeType.Bad:
                judgeData.bad++;
                judgeData.combo = 0;
                break;
            case HitJudgeType.Miss:
                judgeData.miss++;
                judgeData.combo = 0;
                break;
        }

        // 체력 : 난이도별 판정 값 + 캐릭터 보너스
        int heart = Chart_Judge.JudgeToHeart(_type, difficulty);
        Chart_Character_Data charData;
        if (Chart_Character.dicData.TryGetValue(playerInfo.playCharacterId, out charData) && charData.dicJudgeBonusHp.ContainsKey(_type))
        {
            heart += charData.dicJudgeBonusHp[_type];
        }
        playerInfo.ChangeLife(heart);
        UpdateLifeItems();

        DominoRotationManager.Ins.SpeedEffect(_type);

        ShowCombo();
        UiSystemMessage.Ins.ShowMessage(GameDesc.JudgeName(_type));

        switch (_type)
        {
            case HitJudgeType.Perfect:
                if (_stick != null)
                {
                    GameEffect.Ins.PlayStarExplosion(_stick.GetCenter());
                }
                break;
            case HitJudgeType.Bad:
                DamagedCameraEffect.ins.Flash();
                break;
            case HitJudgeType.Miss:
                DamagedCameraEffect.ins.Flash();
                PGameCam.Ins.ShakeCamera();
                break;
        }

        // Listeners get the judge before the life check, even when this judge ends the game.
        onJudged(_type, _stick);

        if (playerInfo.IsLifeZero())
        {
            GameEnd_00(true);
        }
    }

    void ShowCombo()
    {
        int combo = playerInfo.judgeData.combo;
        if (combo >= 2)
        {
            UiCombo.Ins.ShowCombo(combo);
        }
        else
        {
            UiCombo.Ins.Hide();
        }
    }

    /// <summary>
    /// 체력 화면 : 게이지와 하트들
    /// </summary>
    void UpdateLifeItems()
    {
        UiLife.Ins.ChangedLife();

        var items = UiLife.Ins.GetComponentsInChildren<UiLifeItem>(true);
        // Life is spread over the hearts in order. For example, lifePersent 0.55 with 4 hearts
        // gives 2.2, so hearts 0 and 1 are full, heart 2 gets 0.2 and heart 3 is empty.
        float hearts = playerInfo.lifePersent * items.Length;
        for (int i = 0; i < items.Length; i++)
        {
            if (hearts >= i + 1)
            {
                items[i].SetFull();
            }
            else if (hearts <= i)
            {
                items[i].SetEmpty();
            }
            else
            {
                items[i].HeartPersent = hearts - i;
            }
        }
    }

    internal void OnHeartTimer(float _damage)
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        playerInfo.ChangeLife(-_damage);
        UpdateLifeItems();

        if (playerInfo.IsLifeZero())
        {
            GameEnd_00(true);
        }
    }

    #endregion

    #region [Domino Event]

    /// <summary>
    /// 도미노가 새 팩에 왔다.
    /// </summary>
    internal void OnNewHitPack(DominoPack _pack, bool _byDash)
    {
        // The previous object is kept so its Land can be stepped out before the new pack's Land is
        // stepped on.
        var preObject = playerInfo.lastPlayObject;

        playerInfo.lastPlayObject = _pack.dominoObject;
        if (_pack.dominoObject.dominoType == DominoType.Stick || _pack.dominoObject.dominoType == DominoType.Toy)
        {
            playerInfo.lastDominoObject_stickOrToy = _pack.dominoObject;
        }

        if (preObject != null && preObject.DominoPack.Land != null)
        {
            preObject.DominoPack.Land.StepOut();
        }
        if (_pack.Land != null)
        {
            _pack.Land.StepOn();
        }

        // A waiting pack that is reached another way stops waiting, so a later touch is not judged
        // against it.
        if (_pack == mWaitingPack)
        {
            mWaitingPack = null;
        }

        // 달리는애는 쓰러지는 막대를 따라간다.
        if (!_byDash && !runner.isRunning && _pack.dominoObject.dominoType == DominoType.Stick)
        {
            // This happens only for a stick reached without a dash while the runner is not already
            // running. After a dash, OnDashFinish starts the following instead.
            mRunnerFollow.In_FollowDomino();
        }

        GamePlayEvent.GetInstance(onwer).EventNewHitDominoPack(_pack);

        // 마지막 팩 : 성공
        if (_pack.NextPack == null)
        {
            // The new-pack event has already fired by now. Reaching a pack with no successor ends
            // the round as a success.
            GameEnd_00(false);
        }
    }

    /// <summary>
    /// 막대가 다음 팩에 닿았다 : 터치 막대면 터치를 기다리고, 아니면 친다.
    /// </summary>
    internal void OnStickStrike(DominoStick _stick)
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        var next = _stick.DominoPack.NextPack;
        // There is nothing to do at the end of the line or when the next pack is already hit.
        if (next == null || next.isHit)
        {
            return;
        }

        // A touch pack without a preJudge makes the chain wait here. A pack already judged by an
        // early touch falls through and is hit at once, like any other pack.
        if (next.IsTouchPack && next.preJudge == HitJudgeType.Null)
        {
            mWaitingPack = next;
            mWaitStartTime = Time.time;
            return;
        }

        next.HitManual();
    }

    internal bool TryStartMiniGame(DominoToy _toy)
    {
        // This is refused outside PLAY or when no MiniGame1 exists; otherwise GameManager takes
        // over.
        if (mFsm.currentState != State.PLAY || MiniGame1.ins == null)
        {
            return false;
        }

        GameManager.Ins.In_MiniGame();
        return true;
    }

    public void InActiveAllToy()
    {
        var toys = pipeRoot.GetComponentsInChildren<DominoToy>();
        for (int i = 0; i < toys.Length; i++)
        {
            toys[i].InActive();
        }
    }

    #endregion

    #region [Dash]

    public void OnDashCall()
    {
        if (mFsm.currentState != State.PLAY || runner.IsDash)
        {
            return;
        }

        if (playerInfo.dashCount <= 0)
        {
            return;
        }

        var start = FindDashStartPack();
        // A dash begins only at the first unhit pack, and only if that pack is a stick. It also
        // needs at least one stored dash.
        if (start == null || start.dominoObject.dominoType != DominoType.Stick)
        {
            return;
        }

        // The count is taken before UseDashPower runs. For example, 2 stored dashes with
        // mDashStickCount 5 give 10 sticks.
        int count = playerInfo.dashCount * mDashStickCount;
        playerInfo.UseDashPower();
        playerInfo.PlusDashUsedCount(1);

        // Any waiting touch is dropped, so a touch after the dash is not judged against a pack
        // that the dash passes.
        mWaitingPack = null;

        onDashStart();

        start.HitByDash();
        runner.runnerDash.In_Dash(start, true, count, OnBrakeStickByDash, OnDashFinish);
    }

    /// <summary>
    /// 아직 도미노가 오지 않은 첫 팩
    /// </summary>
    DominoPack FindDashStartPack()
    {
        var last = playerInfo.lastPlayObject;
        if (last == null)
        {
            return null;
        }

        // Returns null before anything has been played, or when every later pack is already hit.
        for (var pack = last.DominoPack.NextPack; pack != null; pack = pack.NextPack)
        {
            if (!pack.isHit)
            {
                return pack;
            }
        }
        return null;
    }

    /// <summary>
    /// Each stick broken by a dash adds to the combo and gives the character's dash_bonus_hp. It
    /// adds no judge count and no dash energy, and it is reported as a Dash judge.
    /// </summary>
    void OnBrakeStickByDash(DominoStick _stick, int _moveCount)
    {
        var judgeData = playerInfo.judgeData;
        judgeData.combo++;
        ShowCombo();

        Chart_Character_Data charData;
        if (Chart_Character.dicData.TryGetValue(playerInfo.playCharacterId, out charData))
        {
            playerInfo.ChangeLife(charData.dash_bonus_hp);
            UpdateLifeItems();
        }

        onJudged(HitJudgeType.Dash, _stick);
    }

    void OnDashFinish(DominoPack _pack)
    {
        if (mFsm.currentState == State.PLAY)
        {
            mRunnerFollow.In_FollowDomino();
        }
    }

    #endregion

    #region [End]

    /// <summary>
    /// 놀이 끝 : _timeOver 가 true 면 시간 초과 (체력 없음), false 면 성공
    /// </summary>
    public void GameEnd_00(bool _timeOver)
    {
        // Only the first call acts. The state moves to STOP before anything else, so listeners
        // that call back in are ignored.
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.STOP);

        isTimeOver = _timeOver;
        mWaitingPack = null;

        heartTimer.In_Stop();
        mTargetBox.Stop();
        mLandInteraction.In_Stop();

        onGameEnd(this);

        GameManager.Ins.In_GameEnd(_timeOver);
    }

    #endregion
}
