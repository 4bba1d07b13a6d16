using System.Collections;
using UnityEngine;

/// <summary>
/// 게임 화면을 어둡게 가리는 막
/// It stays up while any owner holds it. Each distinct owner counts once, so one In_DissMiss from
/// an owner releases it; the blind fades away only when no owner is left.
/// </summary>
public class UiGameBlind : MonoBehaviour
{
    public static UiGameBlind ins { get; private set; }

    public UIPanel mPanel;
    public float fadeTime = 0.3f;

    private FSM mFsm = new FSM();

    private GameLock mLock = new GameLock();

    /// <summary>
    /// Creates the instance once under PUiRoot. Call this before using ins.
    /// </summary>
    public static void Ready()
    {
        if (ins == null)
        {
            ins = Instantiate(Resources.Load<GameObject>("PUi/UiGameBlind"), PUiRoot.Ins.Transform).GetComponent<UiGameBlind>();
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

    public void In_BringIn(MonoBehaviour _onwer)
    {
        mLock.Lock(_onwer);

        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            gameObject.SetActive(true);
            StartCoroutine(Co_Fade(1, false));
        }
    }

    public void In_DissMiss(MonoBehaviour _onwer)
    {
        mLock.UnLock(_onwer);

        if (!mLock.isLock && mFsm.currentState == State.BRING_IN)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_Fade(0, true));
        }
    }

    // 실제 시간으로 진행 (게임 속도 0 에서도)
    private IEnumerator Co_Fade(float _to, bool _hideAtEnd)
    {
        yield return PUtil.Co_Lerp(mPanel.alpha, _to, fadeTime, a => mPanel.alpha = a);

        if (_hideAtEnd)
        {
            gameObject.SetActive(false);
        }
    }
}
