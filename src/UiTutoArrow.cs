/*
 * Shows a tutorial arrow, built on UiPopup5, that keeps following a target. In_BringIn, ignored
 * when already in BRING_IN, stores the target, runs the base bring-in and starts a coroutine. Each
 * frame, that coroutine passes the current m_target to MovePosition until the state leaves
 * BRING_IN. Calling MovePosition from outside changes the target the loop follows.
 */
using System.Collections;
using UnityEngine;

public class UiTutoArrow : UiPopup5
{
    private Vector3     m_target;

    public static UiTutoArrow       ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        UiTutoArrow.ins           = this;
    }

    private void OnDestroy()
    {
        if(UiTutoArrow.ins == this)
        {
            UiTutoArrow.ins       = null;
        }
    }

    public void In_BringIn(Vector3 _target)
    {
        if(mFsm.currentState != State.BRING_IN)
        {
            // The target is stored before the base bring-in so the first frame already has it.
            this.m_target         = _target;

            base.In_BringIn();

            base.StartCoroutine(Start_FollowPosition());
        }
    }

    public void MovePosition(Vector3 _pos)
    {
        m_target                       = _pos;
        PUtil.GameToUiLocalPos(this.transform, m_target);
    }

    private IEnumerator Start_FollowPosition()
    {
        // The do-while places the arrow at least once, even if the state changes before the first
        // check. It rereads m_target each frame, so retargeting is picked up.
        do
        {
            MovePosition(m_target);
            yield return null;
        } while (mFsm.currentState == State.BRING_IN);
    }
}
