/*
 * Groups PAnim components by the direct children of this object, and plays, stops and times each
 * group by the child's name. Initlize must run first: it builds dictionaries keyed by child name
 * that hold the child, every PAnim under it including inactive ones, and the group's length. Play,
 * Stop and GetLength index these directly, so an unknown name throws KeyNotFoundException, while
 * Has checks first.
 */
using System.Collections.Generic;
using UnityEngine;

public class PAnimRoot : MonoBehaviour {

    Dictionary<string, GameObject> mDicGameObject;
    Dictionary<string, List<PAnim>> mDicAnim;
    Dictionary<string, float> mDicAnimLength;
    bool mInitlized = false;

    public void Initlize()
    {
        mDicAnim = new Dictionary<string, List<PAnim>>();
        mDicAnimLength = new Dictionary<string, float>();
        mDicGameObject = new Dictionary<string, GameObject>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform item = transform.GetChild(i);
            // Two children with the same name make Add throw ArgumentException.
            mDicGameObject.Add(item.name, item.gameObject);

            List<PAnim> anims = new List<PAnim>(item.GetComponentsInChildren<PAnim>(true));
            mDicAnim.Add(item.name, anims);

            mDicAnimLength.Add(item.name, CalAnimationTime(anims));

        }

    }

    public bool Has(string _name)
    {
        return mDicAnim.ContainsKey(_name);
    }

    /// <summary>
    /// Returns the largest totalTime in the list, or 0 for an empty list. For example, totals of
    /// 0.7 and 1.0 give 1.0.
    /// </summary>
    float CalAnimationTime(List<PAnim> _item)
    {
        float v = 0;
        for (int i = 0; i < _item.Count; i++)
        {
            if (_item[i].totalTime > v)
            {
                v = _item[i].totalTime;
            }
        }
        return v;
    }

    public void Play(string _name)
    {
        List<PAnim> items = mDicAnim[_name];
        mDicGameObject[_name].SetActive(true);
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Play();
        }
    }

    public void Stop(string _name)
    {
        List<PAnim> items = mDicAnim[_name];
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Stop();
        }

    }

    public float GetLength(string _name)
    {
        return mDicAnimLength[_name];
    }
}
