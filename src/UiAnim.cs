using DG.Tweening;
using UnityEngine;

/// <summary>
/// 팝업 열기/닫기 연출
/// BringIn scales the object up from startScale to 1; DissMiss scales it back down. Both run in
/// real time, so they play while the game speed is 0.
/// </summary>
public class UiAnim : MonoBehaviour
{
    public float bringInTime = 0.25f;
    public float dissMissTime = 0.15f;
    public float startScale = 0.8f;

    Tween mTwn;

    public float BringInTime
    {
        get
        {
            return bringInTime;
        }
    }

    public float DissMissTime
    {
        get
        {
            return dissMissTime;
        }
    }

    void OnDisable()
    {
        PUtil.KillTween(ref mTwn);
    }

    public void BringIn()
    {
        PUtil.KillTween(ref mTwn);
        transform.localScale = Vector3.one * startScale;
        mTwn = transform.DOScale(Vector3.one, bringInTime).SetEase(Ease.OutBack).SetUpdate(true);
    }

    public void DissMiss()
    {
        PUtil.KillTween(ref mTwn);
        mTwn = transform.DOScale(Vector3.one * startScale, dissMissTime).SetEase(Ease.InQuad).SetUpdate(true);
    }
}
