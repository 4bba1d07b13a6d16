/*
 * Pause popup that reports the player's choice through a PResult callback once its dismiss has
 * ended. Each button sets m_result to one of the RESULT_ constants before In_DissMiss, and the
 * back key counts as RESULT_CONTINUE. On_DissMissEnd wraps m_result with SetSuccess and calls the
 * stored callback if one was given.
 */
using UnityEngine;

public class UiPause : UiPopup5
{
    public static UiPause ins { get; private set; }

    public const int RESULT_HOME = 0;
    public const int RESULT_RETRY = 1;
    public const int RESULT_CONTINUE = 2;
    private System.Action<PResult> m_onFinish;
    /// <summary>
    /// m_result is not reset on bring-in. It starts at 0 (RESULT_HOME) and otherwise keeps the last
    /// choice until a button or the back key sets it.
    /// </summary>
    private int                             m_result;

    public UILabel m_lng_title;

    protected override void On_Awake()
    {
        base.On_Awake();
        ins = this;
    }
    protected override void On_Destroy()
    {
        base.On_Destroy();

        if (ins == this)
            ins = null;
    }

    public void In_BringIn(System.Action<PResult> _onFinish)
    {
        m_onFinish = _onFinish;
        In_BringIn();
    }
    protected override void On_BackKeyToDissMiss()
    {
        base.On_BackKeyToDissMiss();
        // The result is set after the base call, and this is safe because it is only read when the
        // dismiss ends.
        m_result = RESULT_CONTINUE;
    }

    private void Update_Lng()
    {
        m_lng_title.text = Msg.PAUSE;
    }

    public void Btn_Home()
    {
        // Home also tells MainScene to open on stage select before the popup closes.
        MainScene.Set_Menu_StartWith(State.MainScene_StageSelect);
        m_result = RESULT_HOME;
        In_DissMiss();
    }
    public void Btn_Retry()
    {
        m_result = RESULT_RETRY;
        In_DissMiss();
    }
    public void Btn_Continue()
    {
        m_result = RESULT_CONTINUE;
        In_DissMiss();
    }

    protected override void On_BringInBefore()
    {
        base.On_BringInBefore();

        Update_Lng();
    }
    protected override void On_DissMissEnd()
    {
        base.On_DissMissEnd();

        var _resultPopupPause = new PResult();
        _resultPopupPause.SetSuccess(m_result, null);

        if (m_onFinish != null)
        {
            m_onFinish(_resultPopupPause);
        }
    }
}
