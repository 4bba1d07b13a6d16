/*
 * Shows a "touch to skip" prompt with blinking text. In_BringIn, ignored in BRING_IN, shows it and
 * starts the blink. In_DissMiss, ignored in DISS_MISS, fades the text and deactivates the object
 * when the fade finishes. Each ChangeState call also gets Out_BringIn or Out_DissMiss, which stop
 * the blink tween. BtnSkip forwards the touch to GameCanvasViewer.ins.Skip().
 */
using UnityEngine;

public class UiTouchToSkip : MonoBehaviour
{
    #region Singleton
    public static UiTouchToSkip         ins { get; private set; }

    private void Awake()
    {
        UiTouchToSkip.ins               = this;
        this.body.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if(UiTouchToSkip.ins == this)
        {
            UiTouchToSkip.ins           = null;
        }
    }
    #endregion

    #region 창의 상태
    public void In_BringIn()
    {
        if (this.mFsm.currentState != State.BRING_IN)
        {
            // Activated before Blink so the text is visible while it blinks.
            this.gameObject.SetActive(true);

            this.mFsm.ChangeState(State.BRING_IN,
                Out_BringIn);

            animTextBlink.Blink();
        }
    }

    private void Out_BringIn()
    {
        animTextBlink.StopTween();
    }

    public void In_DissMiss()
    {
        if(this.mFsm.currentState != State.DISS_MISS)
        {
            this.mFsm.ChangeState(State.DISS_MISS,
                Out_DissMiss);

            // Deactivation waits for the fade callback rather than a fixed delay, so the text
            // disappears only when the fade ends.
            this.animTextBlink.StopFadeOut(() =>
            {
                this.gameObject.SetActive(false);
            });
        }
    }


    private void Out_DissMiss()
    {
        animTextBlink.StopTween();
    }
    #endregion

    #region Inspector
    public Transform        body;
    public SimpleAnim_TextBlink  animTextBlink;
    #endregion

    #region ----- FSM -----
    private FSM mFsm = new FSM();
    #endregion ----- FSM -----

    #region 버튼이벤트
    public void BtnSkip()
    {
        // Skipping does not dismiss this prompt; In_DissMiss must still be called.
        GameCanvasViewer.ins.Skip();
    }
    #endregion
}
