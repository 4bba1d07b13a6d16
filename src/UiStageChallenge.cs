/*
 * Popup that lists the challenge missions offered for a stage, built on the UiPopup5 hooks. Before
 * each opening it clears the grid and fills it with one clone of m_resItem per mission from StageChallenge.
 * Picking a row makes that mission current, starts checking and closes the popup. The back key
 * leads to a notice that asks the player to choose.
 */
using UnityEngine;

public class UiStageChallenge : UiPopup5
{
    public static UiStageChallenge ins
    {
        get;
        private set;
    }

    public GameObject m_resItem;
    public UIGrid m_grid;

    [Header("-번역")]
    public UILabel m_lng_title_challenge;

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

    public bool IsActive()
    {
        // Reports only this object's own active flag, not whether its parents are active.
        return gameObject.activeSelf;
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        Update_Lng();

        // Moving the template under the popup and switching it off keeps it out of the grid's
        // Reposition. Each clone is then activated on its own.
        m_resItem.transform.SetParent(transform);
        m_resItem.gameObject.SetActive(false);
        for (int i = m_grid.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_grid.transform.GetChild(i).gameObject);
        }

        int count = StageChallenge.ins.Get_MissionForSelect_Count();

        // Mission indexes run from 0 to count minus 1, so a count of 0 leaves the grid without new
        // rows.
        for (int i = 0; i < count; i++)
        {
            GameObject created_go = Instantiate(m_resItem, m_grid.transform);
            created_go.SetActive(true);
            UiStageChallengeItem item = created_go.GetComponent<UiStageChallengeItem>();
            item.SetMission(StageChallenge.ins.Get_MissionForSelect(i));
            item.UpdateNameByMission();
            item.UpdateDisplay();
        }
        m_grid.Reposition();
    }

    internal void Select(UiStageChallengeItem _uiStageChallengeItem)
    {
        // The mission is set before Start_Checking so that checking begins on the chosen mission.
        StageChallenge.ins.SetMission(_uiStageChallengeItem.GetMission());
        StageChallenge.ins.Start_Checking();
        In_DissMiss();
    }

    protected override void On_BackKeyToDissMiss()
    {
        // After the base handling, a notice asks the player to pick a challenge.
        base.On_BackKeyToDissMiss();
        //도전 과제는 꺼지지 않아!
        UiAsk.Ins.In_BringIn_Message(Msg.Notice, Msg.CHALLENGE_PLEASE_SELECT, AskType.Yes, null);
    }

    private void Update_Lng()
    {
        m_lng_title_challenge.text = Msg.CHALLENGE_GOAL;
    }
}
