/*
 * Attaches one holder per GameObject for its move, alpha and scale tweens, so one call can kill
 * them all through PUtil.KillTween.
 */
using UnityEngine;
using DG.Tweening;

public class SimpleAnimBox : MonoBehaviour
{
    public Tween twnMove;
    public Tween twnAlpha;
    public Tween twnScale;

    public static SimpleAnimBox Get(GameObject go)
    {
        // Reuses an existing component so one GameObject never gets a second holder.
        SimpleAnimBox animBox = go.GetComponent<SimpleAnimBox>();

        if (animBox == null)
        {
            animBox = go.AddComponent<SimpleAnimBox>();
        }

        return animBox;
    }

    public void KillTwn()
    {
        PUtil.KillTween(ref twnMove);
        KillTwn_Alpha();
        KillTwn_Scale();
    }

    public void KillTwn_Scale()
    {
        PUtil.KillTween(ref twnScale);
    }

    internal void KillTwn_Alpha()
    {
        PUtil.KillTween(ref twnAlpha);
    }
}
