/*
 * Base for named animations that can be started by name across a hierarchy and timed by delay plus
 * easeTime. Play(GameObject, string) calls Play on every SimpleAnim under the object, inactive
 * ones included, whose animName matches by ordinal comparison. CalAnimationTime returns the
 * largest delay plus easeTime found, or 0 when there are none.
 */
using UnityEngine;
public abstract class SimpleAnim : MonoBehaviour
{
    public string animName = "";
    public float delay;
    public float easeTime = 0.5f;
    public bool startWithActive = true;
    public bool endWithInActive = false;


    public abstract void Play();
    public abstract void Stop();


    public static void Play(GameObject go, string animName)
    {
        SimpleAnim[] animations = go.GetComponentsInChildren<SimpleAnim>(true);
        foreach (SimpleAnim item in animations)
        {
            if (item.animName.Equals(animName))
            {
                item.Play();
            }
        }
    }

    internal static float CalAnimationTime(GameObject _anim)
    {
        SimpleAnim[] animations = _anim.transform.GetComponentsInChildren<SimpleAnim>(true);
        float totalTime = 0;
        for (int i = 0; i < animations.Length; i++)
        {
            float sumTime = animations[i].delay + animations[i].easeTime;
            if(sumTime > totalTime)
            {
                totalTime = sumTime;
            }
        }
        return totalTime;
    }
}
