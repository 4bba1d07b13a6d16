/*
 * Shared "connecting" overlay whose visibility is counted per owner. Ready creates a single
 * instance from the prefab under the UI root. Callers then pair BringIn(owner) with
 * DissMiss(owner), and the overlay hides only once no owners remain. An owner added twice counts
 * once, so a single DissMiss from that owner removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiNetConnecting : MonoBehaviour
{
    public static UiNetConnecting ins { get; private set; }

    public UIPanel mPanel;
    public Transform mBody;
    public PAnimRoot animRoot;

    private FSM mFsm = new FSM();

    private List<MonoBehaviour> mKeys = new List<MonoBehaviour>();

    /// <summary>
    /// 메인파일에서 인스턴스를 만들어준다.
    /// </summary>
    private void Initlize_()
    {
        mBody.gameObject.SetActive(true);
        animRoot.Initlize();
        gameObject.SetActive(false);
    }
    public static void Ready()
    {
        //인스턴스 준비
        if (ins == null)
        {
            // An instance is created only while ins is null. The screens here call
            // UiNetConnecting.ins directly, so this must have run before them.
            ins = Instantiate(Resources.Load<GameObject>("PUi/UiNetConnecting"), PUiRoot.Ins.Transform).GetComponent<UiNetConnecting>();
            ins.Initlize_();
        }
    }
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void BringIn(MonoBehaviour _owner)
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            mFsm.ChangeState(State.BRING_IN, null);

            // "Default" is played before "BringIn" only when the object was inactive. If it is
            // still visible, BringIn plays straight from its current pose.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
                animRoot.Play("Default");
            }
                
            animRoot.Play("BringIn");
        }

        // The owner is recorded even when the overlay is already in BRING_IN, so a second screen
        // joins without replaying the animation.
        AddKey(_owner);
    }
    public void DissMiss(MonoBehaviour _owner)
    {
        RevKey(_owner);

        // For example, with owners A and B, DissMiss(A) leaves a count of 1 and the overlay stays,
        // while DissMiss(B) brings the count to 0 and starts hiding. A call from an owner that was
        // never added still hides the overlay if no keys remain.
        if (KeyCount() <= 0 && mFsm.currentState != State.DISS_MISS)
        {
            mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
            StartCoroutine(Co_DissMiss());
        }
    }
    private IEnumerator Co_DissMiss()
    {
        animRoot.Play("DissMiss");
        // The wait uses unscaled time, so it is not affected by Time.timeScale.
        yield return new WaitForSecondsRealtime(animRoot.GetLength("DissMiss"));

        gameObject.SetActive(false);
    }

    //키들을 갖고 있자

    public bool IsOnwer(MonoBehaviour _onwer)
    {
        return mKeys.Contains(_onwer);
    }
    private int KeyCount()
    {
        return mKeys.Count;
    }
    private void AddKey(MonoBehaviour _owner)
    {
        if (!mKeys.Contains(_owner))
        {
            mKeys.Add(_owner);
        }
    }
    private void RevKey(MonoBehaviour _owner)
    {
        if (mKeys.Contains(_owner))
        {
            mKeys.Remove(_owner);
        }
    }
}
