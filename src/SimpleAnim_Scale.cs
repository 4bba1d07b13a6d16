/*
 * Sets a uniform local scale through ChangeScale. Play, PlayAnimation and KillTwn have empty
 * bodies, so Play and Stop change nothing.
 */
using DG.Tweening;
using UnityEngine;

public class SimpleAnim_Scale : SimpleAnim
{
    public Ease ease = Ease.OutQuad;
    public float startScale;
    public float endScale = 1.0f;

    public override void Play()
    {

    }

    void PlayAnimation()
    {

    }

    void ChangeScale(float scale)
    {
        // The same value goes on all three axes, so 0.5 gives (0.5, 0.5, 0.5).
        transform.localScale = new Vector3(scale, scale, scale);
    }

    public override void Stop()
    {
        KillTwn();
    }

    void KillTwn()
    {

    }
}
