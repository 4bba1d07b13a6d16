/*
 * Plays named groups of UAnimBase components: each direct child forms a group from every UAnimBase
 * in its subtree, inactive ones included. Initlize must run before Play, Stop or GetLength, since
 * the dictionaries stay null until then. Only one group is tracked as playing, and the next Play
 * stops it first.
 */
using System.Collections.Generic;
using UnityEngine;

public class UAnimRoot : MonoBehaviour
{
    Dictionary<string, List<UAnimBase>> mDicAnim;
    Dictionary<string, float> mDicAnimLength;
    string mLastPlayName = "";

    public void Initlize()
    {
        mDicAnim = new Dictionary<string, List<UAnimBase>>();
        mDicAnimLength = new Dictionary<string, float>();
        // Calling Initlize again rebuilds both maps. Children with the same name make Add throw.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform tn = transform.GetChild(i);
            List<UAnimBase> data = new List<UAnimBase>(tn.GetComponentsInChildren<UAnimBase>(true));
            mDicAnim.Add(tn.name, data);
            mDicAnimLength.Add(tn.name, CalAnimationTime(data));
        }
    }

    /// <summary>
    /// Group length is the latest end time among its members. End times 0.8 and 0.5 give 0.8, and
    /// an empty group gives 0.
    /// </summary>
    float CalAnimationTime(List<UAnimBase> _item)
    {
        float _time = 0.0f;
        for (int i = 0; i < _item.Count; i++)
        {
            if (_item[i].totalEaseTime > _time)
            {
                _time = _item[i].totalEaseTime;
            }
        }

        return _time;
    }

    public void Play(string _name)
    {
        // Stops the previous group even when it is the same one, so replaying a name restarts
        // every member.
        if (string.IsNullOrEmpty(mLastPlayName) == false)
        {
            Stop(mLastPlayName);
        }

        // An unknown name throws KeyNotFoundException.
        List<UAnimBase> item = mDicAnim[_name];
        mLastPlayName = _name;
        for (int i = 0; i < item.Count; i++)
        {
            item[i].Play();
        }
    }

    /// <summary>
    /// Stop leaves mLastPlayName as it is, so the next Play stops this group again, which does no
    /// harm.
    /// </summary>
    public void Stop(string _name)
    {
        List<UAnimBase> item = mDicAnim[_name];
        for (int i = 0; i < item.Count; i++)
        {
            item[i].Stop();
        }
    }

    public float GetLength(string _name)
    {
        return mDicAnimLength[_name];
    }
}
