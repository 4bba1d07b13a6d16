/*
 * Loops a pulsing ring animation whose layer count follows the power passed to Play. Power 1
 * pulses one alpha layer, 2 pulses two, and any other value, including 0 or negatives, pulses
 * three. Each cycle fades the layers in with staggered starts, spawns rings through circleLoop,
 * holds, then fades them out. The loops are DOTween sequences stored in mSeq that chain into one
 * another through callbacks. Each Play kills the running sequence first. Hide sets a flag that
 * makes the next fade-in phase return without building a sequence, so the loop ends after the
 * current cycle.
 */
using UnityEngine;
using DG.Tweening;

public class UiBtnDash_ActiveAnimation : MonoBehaviour
{

    /// <summary>
    /// Play writes both fields, and PlayAnimation copies mNext into mPower before switching on it.
    /// </summary>
    int mPower = 1;
    int mNext = 1;

    /// <summary>
    /// The object is activated only on a Play while this flag is false; Stop clears it.
    /// </summary>
    private bool isPlaying;
    public UiBtnDash_CircleLoop circleLoop;
    bool mNextHide;

    internal void Play(int power)
    {
        mPower = power;
        mNext = mPower;
        // Clears any pending Hide, so a new Play always restarts the loop.
        mNextHide = false;
        if (isPlaying == false)
        {
            isPlaying = true;
            gameObject.SetActive(true);
        }
        PlayAnimation();
    }
    void PlayAnimation()
    {
        mPower = mNext;
        switch (mPower)
        {
            case 1:
                {
                    PlayAnimation_1();
                    break;
                }
            case 2:
                {
                    PlayAnimation_2();
                    break;
                }
            default:
                {
                    PlayAnimation_3();
                    break;
                }
        }
    }
    void PlayAnimation_2()
    {
        PUtil.KillTween(ref mSeq);
        PUtil.SetActive(effect2, true);
        PUtil.SetActive(effect3, false);
        PlayAnimation_2_In();

    }
    void PlayAnimation_3()
    {
        PUtil.KillTween(ref mSeq);
        if (mNextHide == true)
            return;

        PUtil.SetActive(effect2, true);
        PUtil.SetActive(effect3, true);
        PlayAnimation_3_In();
    }
    void PlayAnimation_2_In()
    {
        if (mNextHide == true)
            return;
        mSeq = DOTween.Sequence();
        mSeq.AppendCallback(MakeRingEffect_2);
        // Fading from the current alpha rather than from 0 lets a re-Play mid-fade continue
        // without a visible jump.
        mSeq.Append(DOVirtual.Float(mAnimAlpha_1.alpha, 1, 0.5f, ChangedAlpha_1).SetEase(Ease.OutQuad));
        // Timing: ring size 1.2 at 0 s and layer 1 fades over 0–0.5 s; ring size 1 and layer 2
        // start at 0.1 s and finish at 0.6 s; the hold runs to 1.1 s, then Out is called.
        mSeq.InsertCallback(0.1f, MakeRingEffect_1);
        mSeq.Insert(0.1f, DOVirtual.Float(mAnimAlpha_2.alpha, 1, 0.5f, ChangedAlpha_2).SetEase(Ease.OutQuad));
        mSeq.AppendInterval(0.5f);
        mSeq.AppendCallback(PlayAnimation_2_Out);
    }
    void PlayAnimation_3_In()
    {
        if (mNextHide == true)
            return;
        mSeq = DOTween.Sequence();
        mSeq.AppendCallback(MakeRingEffect_3);
        mSeq.Append(DOVirtual.Float(mAnimAlpha_1.alpha, 1, 0.5f, ChangedAlpha_1).SetEase(Ease.OutQuad));
        mSeq.Insert(0.1f, DOVirtual.Float(mAnimAlpha_2.alpha, 1, 0.5f, ChangedAlpha_2).SetEase(Ease.OutQuad));
        mSeq.InsertCallback(0.1f, MakeRingEffect_2);
        // The three layers start at 0, 0.1 and 0.2 s with rings of size 1.5, 1.2 and 1. The last
        // fade ends at 0.7 s and the hold runs to 1.2 s.
        mSeq.Insert(0.2f, DOVirtual.Float(mAnimAlpha_3.alpha, 1, 0.5f, ChangedAlpha_3).SetEase(Ease.OutQuad));
        mSeq.InsertCallback(0.2f, MakeRingEffect_1);
        mSeq.AppendInterval(0.5f);
        mSeq.AppendCallback(PlayAnimation_3_Out);
    }
    /// <summary>
    /// Does not kill mSeq. A running sequence finishes, including its fade-out, and the loop stops
    /// at the next In check.
    /// </summary>
    internal void Hide()
    {
        mNextHide = true;
    }
    /// <summary>
    /// The Out phases skip the hide check; it is made by the In phase they call back into. Layers
    /// fade out in reverse order, the highest first.
    /// </summary>
    void PlayAnimation_2_Out()
    {
        mSeq = DOTween.Sequence();
        mSeq.Append(DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_2).SetEase(Ease.InQuad));
        mSeq.Insert(0.1f, DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_1).SetEase(Ease.InQuad));
        mSeq.AppendInterval(0.5f);
        mSeq.AppendCallback(PlayAnimation_2_In);
    }
    void PlayAnimation_3_Out()
    {
        mSeq = DOTween.Sequence();
        mSeq.Append(DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_3).SetEase(Ease.InQuad));
        mSeq.Insert(0.1f, DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_2).SetEase(Ease.InQuad));
        mSeq.Insert(0.2f, DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_1).SetEase(Ease.InQuad));
        mSeq.AppendInterval(0.5f);
        mSeq.AppendCallback(PlayAnimation_3_In);
    }

    public AnimatedAlpha mAnimAlpha_1;
    public AnimatedAlpha mAnimAlpha_2;
    public AnimatedAlpha mAnimAlpha_3;
    DG.Tweening.Sequence mSeq;
    public GameObject effect2;
    public GameObject effect3;

    void PlayAnimation_1()
    {
        PUtil.KillTween(ref mSeq);
        PUtil.SetActive(effect2, false);
        PUtil.SetActive(effect3, false);

        PlayAnimation_1_In();

    }
    /// <summary>
    /// The single layer loops by calling itself on completion rather than through a separate Out
    /// method. One cycle lasts 2 s: fade in 0.5 s, hold 0.5 s, fade out 0.5 s, hold 0.5 s.
    /// </summary>
    void PlayAnimation_1_In()
    {
        if (mNextHide == true)
            return;

        mSeq = DOTween.Sequence().OnComplete(PlayAnimation_1_In);
        mSeq.AppendCallback(MakeRingEffect_1);
        mSeq.Append(DOVirtual.Float(mAnimAlpha_1.alpha, 1, 0.5f, ChangedAlpha_1).SetEase(Ease.OutQuad));
        mSeq.AppendInterval(0.5f);
        mSeq.Append(DOVirtual.Float(1, 0, 0.5f, ChangedAlpha_1).SetEase(Ease.InQuad));
        mSeq.AppendInterval(0.5f);
    }

    /// <summary>
    /// The ring sizes grow with the layer: 1, 1.2 and 1.5.
    /// </summary>
    void MakeRingEffect_1()
    {
        circleLoop.PlayOne(1f);
    }
    void MakeRingEffect_2()
    {
        circleLoop.PlayOne(1.2f);
    }

    void MakeRingEffect_3()
    {
        circleLoop.PlayOne(1.5f);
    }
    void ChangedAlpha_1(float value)
    {
        mAnimAlpha_1.alpha = value;
    }

    void ChangedAlpha_2(float v)
    {
        mAnimAlpha_2.alpha = v;
    }
    void ChangedAlpha_3(float v)
    {
        mAnimAlpha_3.alpha = v;
    }

    void Stop()
    {
        isPlaying = false;

        PUtil.KillTween(ref mSeq);
    }
}
