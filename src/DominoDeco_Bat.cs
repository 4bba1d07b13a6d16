/*
 * Places a bat decoration 1.1 above its pack. Once the pack reports isHit, the bat flies 2 right
 * and 3 up over 0.6 seconds with an accelerating ease, then hides itself.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 터치 막대에 매달린 박쥐 장식. 막대가 쓰러지기 시작하면 (팩이 맞으면) 날아간다.
/// </summary>
public class DominoDeco_Bat : MonoBehaviour
{
    DominoPack mPack;
    bool mFlown;
    Tweener mTwn;

    public void Initlize(DominoPack _pack, int _chapter)
    {
        mPack = _pack;
        mFlown = false;
        gameObject.name = "DominoDeco_Bat_" + _chapter;
        transform.localPosition = new Vector3(0, 1.1f, 0);
        gameObject.SetActive(true);
    }

    void Update()
    {
        if (!mFlown && mPack != null && mPack.isHit)
        {
            FlyAway();
        }
    }

    public void FlyAway()
    {
        // mFlown makes the flight happen once per Initlize, whether Update or another caller
        // starts it.
        if (mFlown)
        {
            return;
        }
        mFlown = true;

        PUtil.KillTween(ref mTwn);
        mTwn = transform.DOLocalMove(transform.localPosition + new Vector3(2f, 3f, 0), 0.6f).SetEase(Ease.InQuad).OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    void OnDestroy()
    {
        PUtil.KillTween(ref mTwn);
    }
}
