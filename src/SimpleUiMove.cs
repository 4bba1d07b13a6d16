/*
 * On each enable, resets a UI element to its starting pose: it kills both tweens, sets the first
 * AnimatedAlpha found on this object or its children to 0, and puts target at startLocalPos.
 */
using UnityEngine;
using DG.Tweening;

public class SimpleUiMove : MonoBehaviour
{
    public Transform target;
    AnimatedAlpha mAnimAlpha;
    public float startAlpha;
    public float endAlpha = 1.0f;
    public float timeIn = 0.3f;
    public float timeOut = 0.3f;


    public Vector3 startLocalPos;
    public Vector3 endLocalPos;
    public Ease moveEaseIn;
    public Ease moveEaseOut;

    Tweener mTwnAlpha;
    Tweener mTwnMove;

    public void OnEnable()
    {
        if (target == null)
        {
            target = transform;
        }
        // Searched again on every enable, so a replaced child is found. If none is found,
        // StartAnimation fails at the alpha line.
        FindAnimAlpha();
        StartAnimation();
    }

    void FindAnimAlpha()
    {
        mAnimAlpha = GetComponentInChildren<AnimatedAlpha>();
    }

    void StartAnimation()
    {
        PUtil.KillTween(ref mTwnAlpha);
        PUtil.KillTween(ref mTwnMove);

        mAnimAlpha.alpha = 0.0f;
        target.localPosition = startLocalPos;
    }
}
