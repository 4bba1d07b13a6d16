/*
 * While playing, picks the local player's touch stick each frame and blinks the blink object at
 * its crash point. FindTarget prefers a pack already waiting for a touch; otherwise it takes the
 * next touch pack if that pack is due within guideTime seconds. With no match, the blink hides.
 * The blink toggles every blinkInterval unscaled seconds and starts visible.
 */
using UnityEngine;

/// <summary>
/// 터치 안내 깜빡임을 한곳에서 관리한다.
/// 터치 막대가 곧 닿거나 (guideTime 초 안) 터치를 기다리는 동안 그 막대 위에서 blink 를 깜빡인다.
/// </summary>
public class GuideBlinkIntegratedManagement : MonoBehaviour
{
    public static GuideBlinkIntegratedManagement ins { get; private set; }

    public GameObject blink;
    public float guideTime = 0.5f;
    public float blinkInterval = 0.15f;

    FSM mFsm = new FSM();
    float mTime;

    void Awake()
    {
        ins = this;
        blink.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void Play()
    {
        // Resets the timer only when entering play, so repeated Play calls don't restart the blink
        // phase.
        if (mFsm.currentState != State.PLAY)
        {
            mFsm.ChangeState(State.PLAY);
            mTime = 0;
        }
    }

    public void Stop()
    {
        if (mFsm.currentState != State.STOP)
        {
            mFsm.ChangeState(State.STOP);
            blink.SetActive(false);
        }
    }

    /// <summary>
    /// 안내할 터치 막대 (없으면 null)
    /// </summary>
    public DominoStick target { get; private set; }

    void Update()
    {
        if (mFsm.currentState != State.PLAY)
        {
            return;
        }

        // Refreshed every frame while playing, so target reads null whenever nothing is being
        // guided.
        target = FindTarget();
        if (target == null)
        {
            blink.SetActive(false);
            return;
        }

        blink.transform.position = target.GetPointOfCrash();

        mTime += Time.unscaledDeltaTime;
        // Even interval counts show the blink and odd counts hide it: with 0.15, an mTime of 0.2
        // gives count 1, so the blink is hidden.
        bool on = ((int)(mTime / blinkInterval)) % 2 == 0;
        blink.SetActive(on);
    }

    DominoStick FindTarget()
    {
        var manager = PlayManager.GetInstance(PlayerType.Local);
        if (manager == null || !manager.isPlaying)
        {
            return null;
        }

        if (manager.waitingPack != null)
        {
            return manager.waitingPack.DominoStick_unSafe;
        }

        DominoPack pack;
        float time;
        if (manager.FindNextTouchPack(out pack, out time) && time <= guideTime)
        {
            return pack.DominoStick_unSafe;
        }
        return null;
    }
}
