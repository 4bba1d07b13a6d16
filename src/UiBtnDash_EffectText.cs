/*
 * Switches the dash text between a static goDash object and a goFever object whose sprite cycles
 * through colors. An FSM makes Play and Stop return early when already in their state. While
 * playing, each 0.1 s linear tween lerps from the sprite's current color to the next one in the
 * red, yellow, white, green cycle, then starts the next tween from its OnComplete.
 */
using UnityEngine;
using DG.Tweening;


public class UiBtnDash_EffectText : MonoBehaviour
{
    FSM fsm = new FSM();

    int mIndex = -1;
    Color mCurrentColor = Color.white;
    Color mNextColor = Color.white;

    public UISprite mySprite;
    Tweener mTwn;

    public GameObject goDash;
    public GameObject goFever;

    internal void Stop()
    {
        if (fsm.currentState == State.STOP)
            return;

        fsm.ChangeState(State.STOP, StopTween);
        StopTween();

        goDash.SetActive(true);
        goFever.SetActive(false);
    }

    void StopTween()
    {
        PUtil.KillTween(ref mTwn);
    }


    internal void Play()
    {
        if (fsm.currentState == State.PLAY)
            return;
        fsm.ChangeState(State.PLAY, StopTween);


        goDash.SetActive(false);
        goFever.SetActive(true);

        Play_();
    }

    private void Play_()
    {
        StopTween();


        // Captures the live color, so each step starts from wherever the last one ended.
        mCurrentColor = mySprite.color;
        mNextColor = GetNextColor();
        mTwn = DOVirtual.Float(0, 1, 0.1f, OnChangedColor).SetEase(Ease.Linear).OnComplete(Play_);
    }

    Color GetNextColor()
    {
        // Because mIndex starts at -1, the first color is red. After green (3) the index wraps to
        // 0.
        mIndex++;
        if (mIndex > 3)
            mIndex = 0;


        switch (mIndex)
        {
            case 0:
                return Color.red;
            case 1:
                return Color.yellow;
            case 2:
                return Color.white;
            case 3:
                return Color.green;
            default:
                return Color.blue;
        }
    }

    void OnChangedColor(float value)
    {
        mySprite.color = Color.Lerp(mCurrentColor, mNextColor, value);
    }
}
