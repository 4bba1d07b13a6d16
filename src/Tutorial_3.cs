/*
 * Runs the stage 3 tutorial. It first guides one touch, then makes a dash available, freezes game
 * time and points at the dash button. It waits for the manager's onDashStart event, which sets
 * mDashStarted.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 1-3 튜토리얼 : 대시 게이지를 채워주고 대시 버튼을 누르게 한다.
/// </summary>
public class Tutorial_3 : TutorialBase
{
    public static Tutorial_3 ins { get; private set; }

    protected override int stage { get { return 3; } }

    bool mDashStarted;

    public static bool HasTutorial()
    {
        return HasTutorial(3);
    }

    public static void Ready()
    {
        if (ins == null)
        {
            ins = Ready<Tutorial_3>();
        }
    }

    protected override IEnumerator Co_Play()
    {
        // 먼저 터치 하나
        yield return Co_GuideOneTouch(Chart_Lng.Get(320), false);
        mManager.touchLock.UnLock(this);

        // 도미노가 쓰러지는 중에 대시
        yield return new WaitForSeconds(0.5f);
        // The wait above uses scaled game time, and play may end during it.
        if (!IsPlaying())
        {
            yield break;
        }

        // Energy is only filled when no dash is counted, so an existing dash is left as it is.
        if (mManager.playerInfo.dashCount <= 0)
        {
            mManager.playerInfo.dashEnergy = 100;
        }

        mDashStarted = false;
        // The handler is removed below whether the dash starts or play ends.
        mManager.onDashStart += OnDashStart;

        FreezeTime();

        // 대시 게이지가 찼어요! 대시 버튼을 눌러 도미노를 뚫고 달려요.
        UiTutoMessage.ins.In_BringIn(Chart_Lng.Get(322));
        Vector3 pos = UiBtnDash.ins.transform.position;
        var parent = UiTutoTouch.ins.transform.parent;
        if (parent != null)
        {
            // UiTutoTouch takes a local position, as ShowFocus also passes one, so the button's
            // world position is turned into the marker parent's space.
            pos = parent.InverseTransformPoint(pos);
        }
        UiTutoTouch.ins.In_BringIn(pos, false);

        while (IsPlaying() && !mDashStarted)
        {
            yield return null;
        }

        mManager.onDashStart -= OnDashStart;
        HideAll();
        ReleaseTime();

        // If play ended first, the watched flag stays unset and the tutorial runs again next time.
        if (IsPlaying())
        {
            Finish();
        }
    }

    void OnDashStart()
    {
        mDashStarted = true;
    }
}
