using UnityEngine;
using DG.Tweening;

public class SimpleAnimBox : MonoBehaviour
{
    public Tween twnMove;
    public Tween twnAlpha;
    public Tween twnScale;

    public static SimpleAnimBox Get(GameObject go)
    {
        SimpleAnimBox m_SimpleAnim = go.GetComponent<SimpleAnimBox>();

        if (m_SimpleAnim == null)
        {
            m_SimpleAnim = go.AddComponent<SimpleAnimBox>();
        }

        return m_SimpleAnim;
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
