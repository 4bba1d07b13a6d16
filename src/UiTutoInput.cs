/*
 * Catches tutorial input and exposes it as flags. Start_Check_Touch or Start_Check_Pressing clears
 * its flag and shows the object. Button callbacks set m_isTouched on a click, or hold m_isPressing
 * true between press and release. Callers poll IsTouched or IsPressing and then call Hide.
 */
using UnityEngine;

public class UiTutoInput : MonoBehaviour
{
    public Transform            m_body;
    private bool                m_isTouched;
    private bool                m_isPressing;

    public static UiTutoInput      ins { get; private set; }

    private void Awake()
    {
        UiTutoInput.ins               = this;
        this.m_body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTutoInput.ins == this)
        {
            UiTutoInput.ins           = null;
        }
    }

    public void Start_Check_Touch()
    {
        // Clearing here means a tap made before this call does not count.
        m_isTouched                 = false;
        this.gameObject.SetActive(true);
    }

    public void Start_Check_Pressing()
    {
        m_isPressing                = false;
        this.gameObject.SetActive(true);
    }

    public bool IsTouched()
    {
        return m_isTouched;
    }

    /// <summary>
    /// Hide leaves both flags as they are; only the Start calls reset them.
    /// </summary>
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Btn_Click()
    {
        // Stays true until the next Start_Check_Touch.
        m_isTouched                 = true;
    }

    public bool IsPressing()
    {
        return m_isPressing;
    }

    /// <summary>
    /// Press and release share one flag, so IsPressing reflects whether the button is held right
    /// now.
    /// </summary>
    public void Btn_OnPressing()
    {
        m_isPressing = true;
    }

    public void Btn_OnRelease()
    {
        m_isPressing = false;
    }
}
