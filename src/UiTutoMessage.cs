/*
 * Shows a tutorial text popup built on UiPopup5. It registers as the singleton and sets the label
 * before running the base bring-in.
 */
using UnityEngine;

public class UiTutoMessage : UiPopup5
{
    public UILabel      m_lbDesc;

    public static UiTutoMessage     ins { get; private set; }

    protected override void On_Awake()
    {
        base.On_Awake();
        UiTutoMessage.ins           = this;
    }

    protected override void On_Destroy()
    {
        base.On_Destroy();
        if(UiTutoMessage.ins == this)
        {
            UiTutoMessage.ins       = null;
        }
    }

    public void In_BringIn(string _message)
    {
        // The text is set first so the popup never opens showing the previous message.
        Update_Desc(_message);
        base.In_BringIn();
    }

    private void Update_Desc(string _message)
    {
        m_lbDesc.text = _message;
    }
}
