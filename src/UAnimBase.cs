/*
 * Base class for the UAnim components that UAnimRoot plays as a group. Delays chain through
 * delayParent, so a component can start after another one.
 */
using UnityEngine;

public abstract class UAnimBase : MonoBehaviour
{
    public float delay;
    public UAnimBase delayParent;
    public float easeTime = 0.5f;

    /// <summary>
    /// Example: a parent with delay 0.2 and a child with delay 0.1 and easeTime 0.5 give the child
    /// totalDelay 0.3 and totalEaseTime 0.8. UAnimRoot uses this end time for group lengths.
    /// </summary>
    public float totalEaseTime
    {
        get
        {
            if (delayParent != null)
            {
                return delayParent.totalDelay + delay + easeTime;
            }
            return delay + easeTime;
        }
    }

    public float totalDelay
    {
        get
        {
            if (delayParent != null)
            {
                return delayParent.totalDelay + delay;
            }
            return delay;
        }
    }

    public abstract void Play();
    public abstract void Stop();
}
