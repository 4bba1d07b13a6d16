/*
 * Shows one stage challenge mission as a row with goal text, a value label, a fill bar and a check
 * mark, and plays a "Complete" animation when the mission becomes successful. SetMission must run
 * first; Update_First then draws the starting visuals from the mission, and Start_Checking
 * subscribes to the mission's onChangedValue unless it had already succeeded. Each value change
 * refreshes the bar and label. On success the handler unsubscribes itself and plays the animation.
 * m_startEvent keeps subscribe and unsubscribe paired, so the handler is never added twice.
 */
using UnityEngine;

public class UiStageChallengeSimpleItem : MonoBehaviour
{
    public StageChallengeMission    m_mission;
    public UILabel                  m_lbDesc;
    public UILabel                  m_lbValue;
    public UISprite                 m_stBalck;
    public GameObject               m_check;
    public AnimatedAlpha            m_alphaCheck;

    public State                    m_state;        // 성공 여부
    private bool                    m_startEvent;   // 이벤트 등록 여부

    /// <summary>
    /// Tracks the colour of the value label apart from m_state, so Update_Value turns it green only
    /// once, on the first PLAY to SUCCESS change.
    /// </summary>
    private State   m_stateValue;

    // 연출 관련
    public PAnimRoot m_animRoot;

    internal void SetMission(StageChallengeMission _mission)
    {
        Rev_Event();
        m_mission           = _mission;
    }

    internal void Update_First()
    {
        // The animation root is reset before the visuals are set, so a reused row does not keep a
        // finished "Complete" pose.
        m_animRoot.Initlize();

        m_state             = State.NULL;

        Update_Ment();
        Update_Value_First();
        // An already-succeeded mission is drawn complete at once, with a full bar and visible
        // check. Start_Checking then skips it, so no animation plays.
        if (m_mission.IsSucces())
        {
            m_alphaCheck.alpha  = 1f;
            m_check.SetActive(true);
            m_stBalck.fillAmount = 1f;
            m_state             = State.SUCCESS;
        }
        else
        {
            m_check.SetActive(false);
            m_stBalck.fillAmount = m_mission.GetPersent();
            m_state             = State.PLAY;
        }
    }

    private void Add_Event()
    {
        // Guards against double subscription when Start_Checking is called more than once.
        if (m_startEvent == false)
        {
            m_startEvent                = true;
            m_mission.onChangedValue    += OnChangedValue;
        }
    }

    private void Rev_Event()
    {
        if (m_startEvent == true)
        {
            m_startEvent                = false;
            m_mission.onChangedValue    -= OnChangedValue;
        }
    }

    #region 텍스트_포맷
    private void Update_Ment()
    {
        m_lbDesc.text                   =
            GameDesc.StageChallenge_Goal(m_mission.code);
    }

    private void Update_Value_First()
    {
        m_lbValue.text                  =
            GameDesc.StageChallenge_Value(
                    m_mission.code,
                    m_mission.current_value,
                    m_mission.value);
        if (m_mission.IsSucces())
        {
            m_lbValue.color     = PUtil.MakeColorFromHex("29CD20");
            m_stateValue        = State.SUCCESS;
        }
        else
        {
            m_lbValue.color     = PUtil.MakeColorFromHex("F35051");
            m_stateValue        = State.PLAY;
        }
    }

    private void Update_Value()
    {
        // Later updates write the plain "(current/target)" form themselves, without going through
        // GameDesc. For example, current 3 and target 10 give "(3/10)".
        m_lbValue.text =
            string.Format(
                "({0}/{1})",
                m_mission.current_value,
                m_mission.value);

        // Recolours only on the transition, so repeated changes after success do not reset the
        // colour.
        if (m_stateValue == State.PLAY &&
            m_mission.IsSucces())
        {
            m_lbValue.color     = PUtil.MakeColorFromHex("29CD20");
            m_stateValue        = State.SUCCESS;
        }
    }
    #endregion 텍스트_포맷

    internal void Start_Checking()
    {
        if (m_state == State.SUCCESS)
            return;

        Add_Event();
    }

    private void OnChangedValue()
    {
        // Bar and text refresh on every change, including the change that completes the mission.
        m_stBalck.fillAmount            = m_mission.GetPersent();
        Update_Value();

        if (m_mission.IsSucces())
        {
            // Unsubscribing before the animation means later value changes cannot replay
            // "Complete".
            Rev_Event();
            Anim_Complete();
        }
    }

    public void Anim_Complete()
    {
        m_animRoot.Play("Complete");
    }
}
