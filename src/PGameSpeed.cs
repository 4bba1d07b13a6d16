using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 게임 속도
/// Each owner holds its own TimeAdjuster; Time.timeScale is the product of all their speeds, so
/// the game runs at 1 when none is held. Lives in the scene; when the scene ends the speed goes
/// back to 1.
/// </summary>
public class PGameSpeed : MonoBehaviour
{
    public static PGameSpeed ins { get; private set; }

    private Dictionary<object, TimeAdjuster> mDicAdjuster = new Dictionary<object, TimeAdjuster>();

    public static void Ready()
    {
        if (ins == null)
        {
            ins = new GameObject("PGameSpeed").AddComponent<PGameSpeed>();
            ins.UpdateTimeScale();
        }
    }

    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// The owner's adjuster, made at speed 1 the first time.
    /// </summary>
    public TimeAdjuster GetTimeScaler(object _owner)
    {
        TimeAdjuster adjuster;
        if (!mDicAdjuster.TryGetValue(_owner, out adjuster))
        {
            adjuster = new TimeAdjuster(this);
            mDicAdjuster.Add(_owner, adjuster);
        }
        return adjuster;
    }

    public void RemoveTimeAdjuster(object _owner)
    {
        if (mDicAdjuster.Remove(_owner))
        {
            UpdateTimeScale();
        }
    }

    internal void UpdateTimeScale()
    {
        float scale = 1f;
        foreach (TimeAdjuster item in mDicAdjuster.Values)
        {
            scale *= item.speed;
        }
        Time.timeScale = scale;
    }
}
