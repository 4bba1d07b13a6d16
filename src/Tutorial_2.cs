using System.Collections;

/// <summary>
/// 1-2 튜토리얼 : 도미노가 닿는 순간에 맞춰 터치하면 Perfect (2번 안내)
/// </summary>
public class Tutorial_2 : TutorialBase
{
    public static Tutorial_2 ins { get; private set; }

    protected override int stage { get { return 2; } }

    public static bool HasTutorial()
    {
        return HasTutorial(2);
    }

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Ready<Tutorial_2>();
        }
    }

    protected override IEnumerator Co_Play()
    {
        for (int i = 0; i < 2; i++)
        {
            // 닿는 순간에 터치하면 Perfect! 콤보와 체력이 올라요.
            yield return Co_GuideOneTouch(Chart_Lng.Get(321), true);
        }

        if (IsPlaying())
        {
            Finish();
        }
        mManager.touchLock.UnLock(this);
    }
}
