using System.Collections;

/// <summary>
/// 1-1 튜토리얼 : 박쥐가 앉은 도미노에서 멈추면 화면을 터치한다 (3번 안내)
/// </summary>
public class Tutorial_1 : TutorialBase
{
    public static Tutorial_1 ins { get; private set; }

    protected override int stage { get { return 1; } }

    public static bool HasTutorial()
    {
        return HasTutorial(1);
    }

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Ready<Tutorial_1>();
        }
    }

    protected override IEnumerator Co_Play()
    {
        for (int i = 0; i < 3; i++)
        {
            // 도미노가 박쥐 도미노 앞에서 멈추면 화면을 터치하세요!
            yield return Co_GuideOneTouch(Chart_Lng.Get(320), false);
        }

        if (IsPlaying())
        {
            Finish();
        }
        mManager.touchLock.UnLock(this);
    }
}
