/*
 * Shows one mission row. SetMission stores the mission and looks up its chart row by id.
 * UpdateDisplay shows the reward coins and a goal text built from the chart code, the current
 * progress and the target value. The button hands this row to UiStageChallenge.Select.
 */
using UnityEngine;

public class UiStageChallengeItem : MonoBehaviour
{
    public StageChallengeMission m_mission;
    public Chart_StageChallenge_Data m_chart;

    public UILabel m_lbDesc;
    public UILabel m_lbReward;

    [Header("-번역")]
    public UILabel m_lng_btn_challenge;

    internal void SetMission(StageChallengeMission _mission)
    {
        m_mission = _mission;
        // The dictionary indexer throws if id is not a chart key. UpdateNameByMission relies on
        // this lookup having run.
        m_chart = Chart_StageChallenge.dicData[m_mission.id];
    }

    internal void UpdateDisplay()
    {
        Update_Lng();
        // Looks the chart row up again from the mission, so the display follows id even if
        // m_chart was changed.
        m_chart = Chart_StageChallenge.dicData[m_mission.id];
        m_lbReward.text = PUtil.ToMoney(m_chart.reward_coin);
        m_lbDesc.text = GameDesc.StageChallenge_GoalValue(m_chart.code, m_mission.current_value, m_chart.value);
    }

    internal StageChallengeMission GetMission()
    {
        return m_mission;
    }

    public void Btn_Select()
    {
        UiStageChallenge.ins.Select(this);
    }

    internal void UpdateNameByMission()
    {
        // Names the row by zero-padded difficulty, so difficulty 2 gives "02".
        gameObject.name = m_chart.difficulty.ToString("00");
    }

    private void Update_Lng()
    {
        m_lng_btn_challenge.text = Msg.CHALLENGE;
    }
}
