using UnityEngine;

/// <summary>
/// Base of every PAnim part. PAnimRoot plays the parts under each named group and takes the
/// group's length from the longest totalTime.
/// </summary>
public abstract class PAnim : MonoBehaviour
{
    /// <summary>
    /// Seconds from Play to the end of the part, delay included.
    /// </summary>
    public abstract float totalTime { get; }

    public abstract void Play();

    public abstract void Stop();

    /// <summary>
    /// Takes the target from a PAnim_CommonTarget on the same object.
    /// </summary>
    public abstract void FillTargetByCommonTarget();

    /// <summary>
    /// Takes the delay from a PAnim_CommonTarget on the same object.
    /// </summary>
    public abstract void FillDelayByCommonTarget();
}
