/*
 * Shows the tutorial touch hand. In_BringIn activates it, places it at the given local position
 * and fires the Animator's "touch" or "release" trigger; In_DissMiss hides it. Awake sets the
 * hand's render queue 5 above the panel's starting queue so it draws after that panel's widgets.
 */
using UnityEngine;

public class UiTutoTouch : MonoBehaviour
{
    public Transform        m_body;
    public UIPanel          m_panel;
    public GameObject       m_tutoHand;

    public Animator         m_anim;

    public static UiTutoTouch   ins { get; private set; }

    private void Awake()
    {
        UiTutoTouch.ins          = this;
        m_body.gameObject.SetActive(true);
        OBTADOR.UtilRenderer.ChangeRenderQ(m_tutoHand, m_panel.startingRenderQueue + 5, true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTutoTouch.ins == this)
        {
            UiTutoTouch.ins      = null;
        }
    }

    public void In_BringIn(Vector3 _gamePos,bool _isRelease)
    {
        gameObject.SetActive(true);
        // The position is used as localPosition without conversion, so callers pass coordinates in
        // this object's parent space.
        this.transform.localPosition        = _gamePos;
       
        // The flag picks the release animation; otherwise the touch animation plays.
        if(_isRelease)
        {
            m_anim.SetTrigger("release");
        }
        else
        {
            m_anim.SetTrigger("touch");
        }
    }

    public void In_DissMiss()
    {
        gameObject.SetActive(false);
    }
}
