/*
 * Limits the visible area to a focus spot by tweening an NGUI UIPanel's clip region. The region
 * starts at full screen (8000 by 8000 at the origin) and shrinks to a square of the given size
 * around a game-world position. In_BringIn, ignored in BRING_IN, activates the object, plays
 * BringIn, resets the mask and tweens it over 0.4s of unscaled time. MoveFocus jumps straight to a
 * new spot. In_DissMiss plays DissMiss and hides the object after its length. Focus, MoveFocus and
 * OnFocusing share m_startMask and m_endMask.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UiTutoFocus : MonoBehaviour
{
    public Transform            m_body;
    public PAnimRoot            m_animRoot;
    public UIPanel              m_panel;
    private Tweener             m_twn;
    private Vector4             m_startMask;
    private Vector4             m_endMask;
    private FSM                 m_fsm = new FSM();

    public static UiTutoFocus   ins { get; private set; }

    private void Awake()
    {
        UiTutoFocus.ins = this;
        this.m_body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);

        // The animation root is set up in Awake, after the object is hidden, so In_BringIn can
        // play at once.
        m_animRoot.Initlize();
    }

    private void OnDestroy()
    {
        if(UiTutoFocus.ins == this)
        {
            UiTutoFocus.ins = null;
        }
    }

    public void In_BringIn(Vector3 _pos,float _size)
    {
        if(this.m_fsm.currentState != State.BRING_IN)
        {
            this.m_fsm.ChangeState(State.BRING_IN);
            this.gameObject.SetActive(true);
            this.m_animRoot.Play("BringIn");

            // 1. 마스크 초기 세팅
            SetDefaultMask();

            // 2. 포커싱...
            Focus(_pos, _size);
        }
    }

    public void MoveFocus(Vector3 _pos,float _size)
    {
        // Keeps m_startMask and applies t = 1, which lands exactly on the new end. If the 0.4s
        // Focus tween is still running, its later steps lerp from m_startMask toward this new end.
        m_endMask                       = MakeEndMaskValue(_pos, _size);
        OnFocusing(1.0f);
    }

    public void In_DissMiss()
    {
        if(this.m_fsm.currentState != State.DISS_MISS)
        {
            // Out_DissMiss, which stops all coroutines, is passed along with the state change.
            this.m_fsm.ChangeState(State.DISS_MISS,Out_DissMiss);
            StartCoroutine(Co_DissMiss());
        }
    }

    private IEnumerator Co_DissMiss()
    {
        m_animRoot.Play("DissMiss");

        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
        
        this.gameObject.SetActive(false);
    }

    private void Out_DissMiss()
    {
        base.StopAllCoroutines();
    }

    private void SetDefaultMask()
    {
        // 1. 마스크 세팅
        Vector4     v;
        v.x         = 0;
        v.y         = 0;
        v.z         = 8000;
        v.w         = 8000;

        // NGUI's baseClipRegion holds the centre in x and y and the size in z and w. 8000 by 8000
        // at the origin leaves the whole screen visible.
        m_panel.baseClipRegion  = v;
    }

    private void Focus(Vector3 pos,float _size)
    {
        PUtil.KillTween(ref m_twn);
        // The tween starts from the current region. In_BringIn resets to full screen first, so a
        // bring-in always narrows from the whole screen.
        m_startMask                     = m_panel.baseClipRegion;
        m_endMask                       = MakeEndMaskValue(pos, _size);

        // 3. 포커싱 연출...
        m_twn = DOVirtual.Float(0, 1, 0.4f, OnFocusing)
            .SetUpdate(true);
    }

    private Vector4 MakeEndMaskValue(Vector3 _pos, float _size)
    {
        // Maps the game-world point through the game camera's viewport into UI camera world space,
        // so it lands on the same screen spot.
        Vector3 v3                      = PUiCam.ins.cam.
                    ViewportToWorldPoint(PGameCam.Ins.Cam.WorldToViewportPoint(_pos));
        Vector4 v                       = new Vector4();
        v.x                             = v3.x;
        v.y                             = v3.y;

        // v.w is still 0 when multiplied, so only the rotation and scale part of
        // worldToLocalMatrix applies, not its translation. z and w are then overwritten with the
        // size.
        v                               = transform.worldToLocalMatrix * v;
        v.z                             = _size;
        v.w                             = _size;

        return v;
    }

    /// <summary>
    /// Lerps every component by the same t. Example: from (0, 0, 8000, 8000) to (120, -40, 200,
    /// 200), t = 0.5 gives (60, -20, 4100, 4100).
    /// </summary>
    private void OnFocusing(float _v)
    {
        Vector4     v;
        v.x                             =
            Mathf.Lerp(m_startMask.x, m_endMask.x, _v);
        v.y                             =
            Mathf.Lerp(m_startMask.y, m_endMask.y, _v);
        v.w                             =
            Mathf.Lerp(m_startMask.w, m_endMask.w, _v);

        v.z                             =
            Mathf.Lerp(m_startMask.z, m_endMask.z, _v);
        m_panel.baseClipRegion          = v;
    }
}
