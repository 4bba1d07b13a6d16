/*
 * Repeatedly shows one object picked at random from bodys. All of them are hidden for a random
 * wait between intervalMin and intervalMax seconds, then one is shown for activeTime seconds, and
 * the cycle repeats while the component is enabled. Each phase change passes StopAllCoroutines to
 * the FSM before the next coroutine starts.
 */
using UnityEngine;
using System.Collections;

public class BG_Interval_Active : MonoBehaviour {
    FSM mFsm = new FSM();
    public float intervalMin = 5f;
    public float intervalMax = 10f;
    public float activeTime = 1f;
    public GameObject[] bodys;
    void OnEnable()
    {
        In_Waiiting();
    }
    void In_Waiiting()
    {
        // Unlike In_Play, this has no state guard, so every OnEnable restarts the wait.
        mFsm.ChangeState(State.WAITING, StopAllCoroutines);
        StartCoroutine(Co_Waiting());
    }
    IEnumerator Co_Waiting()
    {
        HideBody();
        yield return new WaitForSeconds(Random.Range(intervalMin, intervalMax));
        In_Play();
    }
    void HideBody()
    {
        for(int i=0;i<bodys.Length;i++)
        {
            bodys[i].SetActive(false);
        }
    }
    void In_Play()
    {
        if (mFsm.currentState != State.PLAY)
        {
            mFsm.ChangeState(State.PLAY, StopAllCoroutines);
            StartCoroutine(Co_Play());
        }
    }
    IEnumerator Co_Play()
    {
        ShowBodyRandom();
        yield return new WaitForSeconds(activeTime);
        In_Waiiting();
    }
    void ShowBodyRandom()
    {
        // The int overload of Random.Range excludes the upper bound, so the index runs from 0 to
        // Length-1. An empty array throws here.
        int _r = Random.Range(0, bodys.Length);
        bodys[_r].SetActive(true);
    }
}
