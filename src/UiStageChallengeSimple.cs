/*
 * Small popup for the current stage challenge. Before each opening it binds m_item to
 * StageChallenge's current mission and refreshes it, then starts the item's checking.
 */
using UnityEngine;

public class UiStageChallengeSimple : UiPopup5
{
    public static UiStageChallengeSimple ins
    {
        get;
        private set;
    }

    public UiStageChallengeSimpleItem m_item;

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if (ins == this)
        {
            ins = null;
        }
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        // The item gets its mission and first display before Start_Checking runs on it.
        Update_First();
        m_item.Start_Checking();
    }

    private void Update_First()
    {
        m_item.SetMission(StageChallenge.ins.Get_Mission_Current());
        m_item.Update_First();
    }
}
