/*
 * Shows a processing message on a singleton overlay. In_BringIn activates it and sets the text,
 * and In_DissMiss hides it. Neither checks state, so repeated calls just overwrite the message.
 */
using UnityEngine;

public class UiTitleProcessing : MonoBehaviour
{
    #region Inspector
    ///<summary>
    ///수동 입력입니다.
    ///</summary>
    [Header("-수동입력-")]
    public Transform    m_body;
    public UILabel      m_lbMessage;
    #endregion

    #region Singleton
    public static UiTitleProcessing     ins { get; private set; }

    private void Awake()
    {
        // ins is set before deactivation so callers can reach the hidden instance.
        UiTitleProcessing.ins            = this;
        this.m_body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTitleProcessing.ins == this)
        {
            UiTitleProcessing.ins        = null;
        }
    }
    #endregion

    #region 창의 상태
    public void In_BringIn(string _message)
    {
        this.gameObject.SetActive(true);
        this.m_lbMessage.text           = _message;
    }

    public void In_DissMiss()
    {
        this.gameObject.SetActive(false);
    }
    #endregion
}
