using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 씬 전환 가림막
/// In_BringIn covers the screen (at once, or fading in) and then calls back; DissMiss fades it away
/// and then calls back. Fades run in real time, so they finish while the game speed is 0.
/// </summary>
public class UiSceneBlind : MonoBehaviour
{
    public static UiSceneBlind ins { get; private set; }

    public UIPanel mPanel;
    public float fadeTime = 0.4f;

    private FSM mFsm = new FSM();

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using ins.
    /// </summary>
    public static void Ready()
    {
        if (ins == null)
        {
            ins = Instantiate(Resources.Load<GameObject>("PUi/UiSceneBlind"), PUiRoot.Ins.Transform).GetComponent<UiSceneBlind>();
            ins.mPanel.alpha = 0;
            ins.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    /// <summary>
    /// _immediately: covered at once, and _onEnd runs in the same call.
    /// </summary>
    public void In_BringIn(bool _immediately, Action _onEnd)
    {
        mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
        gameObject.SetActive(true);

        if (_immediately)
        {
            mPanel.alpha = 1;
            if (_onEnd != null)
            {
                _onEnd();
            }
        }
        else
        {
            StartCoroutine(Co_Fade(1, false, _onEnd));
        }
    }

    public void DissMiss(Action _onEnd = null)
    {
        mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);

        if (!gameObject.activeInHierarchy)
        {
            // 가려져 있지 않으면 바로 끝
            if (_onEnd != null)
            {
                _onEnd();
            }
            return;
        }

        StartCoroutine(Co_Fade(0, true, _onEnd));
    }

    private IEnumerator Co_Fade(float _to, bool _hideAtEnd, Action _onEnd)
    {
        yield return PUtil.Co_Lerp(mPanel.alpha, _to, fadeTime, a => mPanel.alpha = a);

        if (_hideAtEnd)
        {
            gameObject.SetActive(false);
        }

        if (_onEnd != null)
        {
            _onEnd();
        }
    }
}
