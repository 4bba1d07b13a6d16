/*
 * Shows and hides the option button using the named clips on a PAnimRoot. Awake activates the
 * body, initializes the animation root, then deactivates the root so it stays hidden until
 * In_BringIn. The FSM ignores a repeat of the current transition. Each transition runs a coroutine
 * that holds the clip length between PUiSuperBlind BringIn and DissMiss calls. Dismissing leaves
 * the object active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UiBtnOption : MonoBehaviour {

    public static UiBtnOption ins { get; private set; }
    public PAnimRoot m_animRoot;
    public Transform body;

    private void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        m_animRoot.Initlize();
        gameObject.SetActive(false);
    }
    private void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }
    public void In_BringIn()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            gameObject.SetActive(true);
            mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);
            StartCoroutine(Co_BringIn());
        }
    }
    IEnumerator Co_BringIn()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        m_animRoot.Play("BringIn");
        // WaitForSecondsRealtime ignores Time.timeScale, so the blind is released after the clip
        // length even while the game is paused.
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("BringIn"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }
    public void In_DissMiss()
    {
        if (mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    IEnumerator Co_DissMiss()
    {
        PUiSuperBlind.ins.BringIn(gameObject);
        m_animRoot.Play("DissMiss");
        yield return new WaitForSecondsRealtime(m_animRoot.GetLength("DissMiss"));
        PUiSuperBlind.ins.DissMiss(gameObject);
    }


    FSM mFsm = new FSM();
}
