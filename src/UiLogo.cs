/*
 * Plays a logo animation and reports when it is over. BringIn stores the callback, shows the
 * object, fires the "play" trigger, waits for the clip length and then passes the callback to
 * PUtil.Toss.
 */
using System.Collections;
using UnityEngine;

public class UiLogo : MonoBehaviour
{
    public static UiLogo Ins { get; private set; }

    [Header("-수동연결-")]
    public Transform mBody;
    public Animator mAnim;

    /// <summary>
    /// This 2 s default is the wait used unless Initlize has first read the real length of the
    /// "play" clip.
    /// </summary>
    private float mAnimLength_play = 2f;
    private System.Action OnDissMissEnd;

    private void Awake()
    {
        Ins = this;
        mBody.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (Ins == this)
        {
            Ins = null;
        }
    }

    public void Initlize()
    {
        CatchAnimationLength();
    }

    public void BringIn(System.Action onDissMissEnd)
    {
        OnDissMissEnd = onDissMissEnd;
        gameObject.SetActive(true);
        StartCoroutine(Co_BringIn());
    }
    private IEnumerator Co_BringIn()
    {
        PlayAnimation_Logo();
        // The wait uses scaled time, so a slowed time scale stretches it.
        yield return new WaitForSeconds(mAnimLength_play);
        
        PUtil.Toss(OnDissMissEnd);
    }



    private void CatchAnimationLength()
    {
        mAnimLength_play = PUtil.GetAnimationLength(mAnim, "play");
    }

    private void PlayAnimation_Logo()
    {
        mAnim.SetTrigger("play");
    }
}
