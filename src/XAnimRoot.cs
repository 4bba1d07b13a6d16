/*
 * Treats each direct child as a named animation. Initlize records every child, gives it a length
 * equal to the longest GetLength among its XAnimBase components (inactive ones included), hides
 * it, and then activates the root. Play and Stop only switch the named child on or off, so
 * components such as XAnimUiAlpha start and stop through their own OnEnable and OnDisable.
 * Initlize must run first, or the dictionaries are null.
 */
using System.Collections.Generic;
using UnityEngine;

public class XAnimRoot : MonoBehaviour
{
    private Dictionary<string, GameObject> mDicAnim;
    private Dictionary<string, float> mDicAnimLength;

    public void Initlize()
    {
        mDicAnim = new Dictionary<string, GameObject>();
        mDicAnimLength = new Dictionary<string, float>();

        for (var i = 0; i < transform.childCount; ++i)
        {
            var child = transform.GetChild(i);
            var animBases = new List<XAnimBase>(child.GetComponentsInChildren<XAnimBase>(true));

            // Two children with the same name throw ArgumentException here.
            mDicAnim.Add(child.name, child.gameObject);
            mDicAnimLength.Add(child.name, CalAnimationTime(animBases));

            child.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    private float CalAnimationTime(List<XAnimBase> _item)
    {
        // A child with no XAnimBase components gets length 0.
        float len = 0f;

        for (int i = 0; i < _item.Count; ++i)
        {
            if (_item[i].GetLength() > len)
            {
                len = _item[i].GetLength();
            }
        }

        return len;
    }

    public void Play(string _name)
    {
        if (mDicAnim.ContainsKey(_name))
        {
            mDicAnim[_name].SetActive(true);
        }
    }

    public void Stop(string _name)
    {
        if (mDicAnim.ContainsKey(_name))
        {
            mDicAnim[_name].SetActive(false);
        }
    }

    public float GetLength(string _name)
    {        
        // Unlike Play and Stop, which ignore unknown names, this throws KeyNotFoundException for a
        // missing name.
        return mDicAnimLength[_name];
    }
}
