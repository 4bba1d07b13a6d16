using System.Collections;
using UnityEngine;

/// <summary>
/// 1챕터 1~4 스테이지의 놀이 중 튜토리얼 공통.
/// 처음 한 번만 (FLAG_STAGE_TUTORIAL_WATCHED{n} 이 없을 때) 돌고, 끝나면 튜토리얼 단계를 올려 다음 스테이지를 연다.
/// 안내하는 동안은 게임 시간을 멈추고 (PGameSpeed) 화면 터치는 튜토리얼이 받는다 (PlayManager.touchLock).
/// </summary>
public abstract class TutorialBase : MonoBehaviour
{
    protected FSM mFsm = new FSM();
    protected PlayManager mManager;

    protected abstract int stage { get; }

    protected static bool HasTutorial(int _stage)
    {
        if (!TutorialSystem.IsTutorialStage(LocalPlayer.ins.selectedChapter, LocalPlayer.ins.selectedStage))
        {
            return false;
        }

        if (LocalPlayer.ins.selectedStage != _stage)
        {
            return false;
        }

        return LocalPlayer.ins.localDisk.HasFalg(WatchedKey(_stage)) == false;
    }

    protected static string WatchedKey(int _stage)
    {
        return Const.FLAG_STAGE_TUTORIAL_WATCHED + _stage;
    }

    protected static T Ready<T>() where T : TutorialBase
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    public void In_Play()
    {
        if (mFsm.currentState == State.PLAY)
        {
            return;
        }
        mFsm.ChangeState(State.PLAY, Out_Play);

        mManager = PlayManager.GetInstance(PlayerType.Local);
        mManager.touchLock.Lock(this);

        StartCoroutine(Co_Run());
    }

    IEnumerator Co_Run()
    {
        // PlayManager.In_Play 가 불릴 때까지
        while (!mManager.isPlaying)
        {
            yield return null;
        }

        yield return Co_Play();
    }

    void Out_Play()
    {
        StopAllCoroutines();
        ReleaseTime();
        HideAll();
        if (mManager != null)
        {
            mManager.touchLock.UnLock(this);
        }
    }

    protected abstract IEnumerator Co_Play();

    /// <summary>
    /// 튜토리얼 끝 : 본 것으로 적고 단계를 올린다.
    /// </summary>
    protected void Finish()
    {
        var disk = LocalPlayer.ins.localDisk;
        disk.SetFlag(WatchedKey(stage));
        if (disk.GetTutorialStep() < stage)
        {
            disk.SetTutorialStep(stage);
        }

        mFsm.ChangeState(State.SUCCESS);
    }

    void OnDestroy()
    {
        if (mFsm.currentState == State.PLAY)
        {
            mFsm.ForceOut();
        }
    }

    #region [도우미]

    protected void FreezeTime()
    {
        PGameSpeed.ins.GetTimeScaler(this).SetSpeed(0);
    }

    protected void ReleaseTime()
    {
        if (PGameSpeed.ins != null)
        {
            PGameSpeed.ins.RemoveTimeAdjuster(this);
        }
    }

    protected bool IsPlaying()
    {
        return mManager != null && mManager.isPlaying;
    }

    /// <summary>
    /// 화면 터치 (튜토리얼 입력칸의 클릭이나 화면 터치) 를 기다린다.
    /// </summary>
    protected IEnumerator Co_WaitTouch()
    {
        UiTutoInput.ins.Start_Check_Touch();
        yield return null;
        while (!UiTutoInput.ins.IsTouched() && !Input.GetMouseButtonDown(0))
        {
            yield return null;
        }
        UiTutoInput.ins.Hide();
    }

    /// <summary>
    /// 터치 막대를 비추고 손가락을 보여준다.
    /// </summary>
    protected void ShowFocus(DominoStick _stick, string _message)
    {
        Vector3 pos = _stick.GetPointOfCrash();
        UiTutoFocus.ins.In_BringIn(pos, 300f);
        UiTutoArrow.ins.In_BringIn(pos);
        UiTutoTouch.ins.In_BringIn(UiTutoTouch.ins.transform.localPosition, false);
        UiTutoMessage.ins.In_BringIn(_message);
    }

    protected void HideAll()
    {
        if (UiTutoFocus.ins != null && UiTutoFocus.ins.gameObject.activeSelf) UiTutoFocus.ins.In_DissMiss();
        if (UiTutoArrow.ins != null) UiTutoArrow.ins.In_DissMiss();
        if (UiTutoTouch.ins != null) UiTutoTouch.ins.In_DissMiss();
        if (UiTutoMessage.ins != null) UiTutoMessage.ins.In_DissMiss();
        if (UiTutoInput.ins != null) UiTutoInput.ins.Hide();
    }

    /// <summary>
    /// 도미노가 터치 막대에서 기다릴 때까지 (놀이가 끝나면 null)
    /// </summary>
    protected IEnumerator Co_WaitHalt()
    {
        while (IsPlaying() && mManager.waitingPack == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 다음 터치 막대에 닿기 _time 초 전까지
    /// </summary>
    protected IEnumerator Co_WaitBeforeStrike(float _time)
    {
        while (IsPlaying())
        {
            if (mManager.waitingPack != null)
            {
                yield break;
            }

            DominoPack pack;
            float time;
            if (mManager.FindNextTouchPack(out pack, out time) && time <= _time)
            {
                yield break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// 다음 터치 막대 하나를 안내하고, 터치를 받아 판정한다.
    /// _beforeStrike 면 닿기 바로 전에, 아니면 기다릴 때 멈춘다.
    /// </summary>
    protected IEnumerator Co_GuideOneTouch(string _message, bool _beforeStrike)
    {
        if (_beforeStrike)
        {
            yield return Co_WaitBeforeStrike(0.03f);
        }
        else
        {
            yield return Co_WaitHalt();
        }

        if (!IsPlaying())
        {
            yield break;
        }

        DominoStick stick;
        if (mManager.waitingPack != null)
        {
            stick = mManager.waitingPack.DominoStick_unSafe;
        }
        else
        {
            DominoPack pack;
            float time;
            mManager.FindNextTouchPack(out pack, out time);
            stick = pack.DominoStick_unSafe;
        }

        FreezeTime();
        ShowFocus(stick, _message);

        yield return Co_WaitTouch();

        HideAll();
        ReleaseTime();

        mManager.In_Touch();

        // 같은 막대를 다시 안내하지 않도록 한 프레임 쉰다.
        yield return null;
    }

    #endregion
}
