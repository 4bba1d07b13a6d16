/*
 * Sinks the object slightly when something steps on it and tweens it back on step-out, with a
 * small state machine ignoring repeated calls.
 */
using DG.Tweening;
using UnityEngine;

public class AnimLanding : MonoBehaviour
{
    private FSM fsm = new FSM();
    private DG.Tweening.Tweener mTwn;
    private Vector3 mStartPosition;

    internal void StepOn()
    {
        if (this.fsm.currentState == State.NONE || this.fsm.currentState == State.STOP)
        {
            this.fsm.ChangeState(State.PLAY);
            // The rest position is captured only when the previous state was NONE, so later
            // presses sink from the original spot and not from a half-returned one.
            if (this.fsm.preState == State.NONE)
            {
                this.mStartPosition = this.transform.localPosition;
            }
            var pos = this.mStartPosition + this.transform.up * -0.2f;
                // The running tween is killed first so two tweens never move the position at once.
                PUtil.KillTween(ref this.mTwn);
            this.mTwn = this.transform.DOLocalMove(pos, 0.1f).SetRelative(false);
        }
    }

    internal void StepOut()
    {
        if (this.fsm.currentState == State.PLAY)
        {
            this.fsm.ChangeState(State.STOP);

            var pos = this.mStartPosition;
            PUtil.KillTween(ref this.mTwn);
            this.mTwn = this.transform.DOLocalMove(pos, 0.3f).SetRelative(false);

        }
    }
}
