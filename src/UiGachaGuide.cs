/*
 * Short guide shown when a stage starts. In_BringIn activates the object, fills the text from the
 * language chart and starts a real-time timer of showTime seconds that calls In_DissMiss.
 * In_DissMiss hides the object at once, with no animation.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 스테이지 시작 때 잠깐 나오는 뽑기 안내 (코인과 보석을 모아 메인의 뽑기에서 캐릭터를!)
/// showTime 초 뒤 저절로 들어간다.
/// </summary>
public class UiGachaGuide : MonoBehaviour
{
    public static UiGachaGuide ins { get; private set; }

    public Transform body;
    public UILabel lbDesc;
    public float showTime = 3f;

    FSM mFsm = new FSM();

    void Awake()
    {
        ins = this;
        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
    }

    public void In_BringIn()
    {
        // While the guide is already shown, another call does not restart the timer.
        if (mFsm.currentState == State.BRING_IN)
        {
            return;
        }
        gameObject.SetActive(true);
        mFsm.ChangeState(State.BRING_IN, StopAllCoroutines);

        lbDesc.text = Chart_Lng.Get(318);

        StartCoroutine(Co_BringIn());
    }

    IEnumerator Co_BringIn()
    {
        // Calling In_DissMiss earlier deactivates the object, which ends this wait before it
        // fires.
        yield return new WaitForSecondsRealtime(showTime);
        In_DissMiss();
    }

    public void In_DissMiss()
    {
        if (mFsm.currentState != State.BRING_IN)
        {
            return;
        }
        mFsm.ChangeState(State.DISS_MISS, StopAllCoroutines);
        gameObject.SetActive(false);
    }
}
