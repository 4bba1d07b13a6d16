using System.Collections;
using UnityEngine;

/// <summary>
/// 1-4 튜토리얼 : 체력은 시간이 지나면 줄고, 땅의 화살표는 도미노를 빠르게/느리게 한다.
/// 안내를 읽고 터치하면 끝.
/// </summary>
public class Tutorial_4 : TutorialBase
{
    public static Tutorial_4 ins { get; private set; }

    protected override int stage { get { return 4; } }

    public static bool HasTutorial()
    {
        return HasTutorial(4);
    }

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Ready<Tutorial_4>();
        }
    }

    protected override IEnumerator Co_Play()
    {
        // 도미노가 쓰러지기 시작할 때까지
        while (IsPlaying() && mManager.playerInfo.lastPlayObject == null)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        if (!IsPlaying())
        {
            yield break;
        }

        FreezeTime();

        // 체력은 시간이 지나면 줄어요. 땅의 화살표는 도미노를 빠르게, 느리게 만들어요.
        UiTutoMessage.ins.In_BringIn(Chart_Lng.Get(323));
        yield return Co_WaitTouch();

        HideAll();
        ReleaseTime();
        mManager.touchLock.UnLock(this);

        Finish();
    }
}
