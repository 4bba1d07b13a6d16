using System.Collections;
using UnityEngine;

/// <summary>
/// 도미노 중간의 미니게임 : 코인 길을 날아가며 코인을 모은다.
/// GameManager.In_MiniGame 이 Play 를 부르고, 끝나면 GameManager.In_Play 로 도미노로 돌아간다.
/// 모은 코인은 결과에 더해진다 (Get_Collected_Gold).
/// </summary>
public class MiniGame1 : MonoBehaviour
{
    public static MiniGame1 ins { get; private set; }

    public MiniGameScore minigameScore { get; private set; } = new MiniGameScore();

    /// <summary>
    /// 홈/재시작으로 나갈때 : 미니게임이 끝나도 놀이로 돌아가지 않는다.
    /// </summary>
    public bool isIgnore_gameOver;

    static bool sNextPlayerSizeBig;

    FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;

        // 도미노 줄에서 멀리 떨어진 곳
        transform.position = new Vector3(0, 1000, 0);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// 다음 미니게임의 플레이어를 크게 (광고 보상)
    /// </summary>
    public static void SetNextPlayerSizeToBig(bool _big)
    {
        sNextPlayerSizeBig = _big;
    }

    /// <summary>
    /// 모은 코인의 골드 (코인 하나에 minigame_coin_gold)
    /// </summary>
    public static int Get_Collected_Gold()
    {
        if (ins == null)
        {
            return 0;
        }
        return ins.minigameScore.catchCount * Chart_Setting.GetInt("minigame_coin_gold");
    }

    public void Play()
    {
        if (mFsm.currentState == State.MINI_GAME_INITLIZE || mFsm.currentState == State.MINI_GAME_PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.MINI_GAME_INITLIZE);
        StopAllCoroutines();

        // 미니게임 동안의 터치는 도미노 판정이 아니다.
        PlayManager.GetInstance(PlayerType.Local).touchLock.Lock(this);

        StartCoroutine(Co_Play());
    }

    IEnumerator Co_Play()
    {
        bool blindDone = false;
        UiSceneBlind.ins.In_BringIn(false, () => { blindDone = true; });
        yield return new WaitWhile(() => !blindDone);

        // 도미노 화면 감추기
        if (BackgroundPack.ins != null)
        {
            BackgroundPack.ins.Hide();
        }
        UiCombo.Ins.ScreenOut();
        UiBtnDash.ins.ScreenOut();

        // 코인 길
        MiniGame_Coins.Ready();
        MiniGame_Coins.ins.InitlizeCoins();

        UiSceneBlind.ins.DissMiss();

        // 커지기 (광고) 제안
        if (!GameManager.Ins.minigameSizeUpLock.isLock && !sNextPlayerSizeBig)
        {
            GameManager.Ins.minigameSizeUpLock.Lock(this);
            UiMinigameBigger.ins.In_BringIn();
            yield return null;
            yield return new WaitWhile(() => UiMinigameBigger.ins.IsActive());
        }

        MiniGame_Player.ins.In_Initlize(sNextPlayerSizeBig);
        sNextPlayerSizeBig = false;

        var camMove = MiniGame_CamMove.ins;
        camMove.Initlize();
        camMove.SetPos(MiniGame_Player.ins.transform);
        float endX = MiniGame_Coins.ins.GetLastCoinLocalPosition().x + 5f;
        camMove.SetEndPos(endX);
        camMove.In_Play();

        UiMiniGameCoinGet.ins.In_BringIn();

        mFsm.ChangeState(State.MINI_GAME_PLAY);
        MiniGame_Player.ins.In_Play();

        yield return new WaitWhile(() => MiniGame_Player.ins.transform.localPosition.x < endX);

        mFsm.ChangeState(State.MINI_GAME_END);

        if (isIgnore_gameOver)
        {
            yield break;
        }

        blindDone = false;
        UiSceneBlind.ins.In_BringIn(false, () => { blindDone = true; });
        yield return new WaitWhile(() => !blindDone);

        MiniGame_Player.ins.In_Stop();
        camMove.In_Stop();
        MiniGame_Coins.ins.Kill();

        PlayManager.GetInstance(PlayerType.Local).touchLock.UnLock(this);
        GameManager.Ins.In_Play();
    }
}
