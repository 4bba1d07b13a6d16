using DG.Tweening;
using UnityEngine;

/// <summary>
/// One ring of the dash button's pulse: Play shows it, grows it from 0 to the given size while it
/// fades out, then hides it. Runs in real time.
/// </summary>
public class CircleLoopItem : MonoBehaviour
{
    public float playTime = 0.6f;

    UIWidget mWidget;
    Sequence mSeq;

    void Awake()
    {
        mWidget = GetComponent<UIWidget>();
    }

    void OnDisable()
    {
        if (mSeq != null)
        {
            mSeq.Kill();
            mSeq = null;
        }
    }

    public void Play(float _size)
    {
        if (mSeq != null)
        {
            mSeq.Kill();
        }

        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        mWidget.alpha = 1;

        mSeq = DOTween.Sequence();
        mSeq.Append(transform.DOScale(Vector3.one * _size, playTime).SetEase(Ease.OutQuad));
        mSeq.Insert(0, DOVirtual.Float(1, 0, playTime, OnChangedAlpha));
        mSeq.AppendCallback(OnFinish);
        mSeq.SetUpdate(true);
    }

    void OnChangedAlpha(float _v)
    {
        mWidget.alpha = _v;
    }

    void OnFinish()
    {
        mSeq = null;
        gameObject.SetActive(false);
    }
}
