/*
 * Maps each direct child, by name, to its GameObject and to a duration from
 * SimpleAnim.CalAnimationTime. The maps are built once, in Awake or the first Play or GetLength.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleAnimRoot : MonoBehaviour
{
    Dictionary<string, GameObject> mDicAnim;
    Dictionary<string, float> mDicAnimLength;
    void Awake()
    {
        FindAnims();
    }

    void FindAnims()
    {
        if (mDicAnim == null)
        {
            mDicAnim = new Dictionary<string, GameObject>();
            mDicAnimLength = new Dictionary<string, float>();
            // Children added later are not picked up. Two children with the same name make
            // Dictionary.Add throw.
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tn = transform.GetChild(i);
                mDicAnim.Add(tn.name, tn.gameObject);
                mDicAnimLength.Add(tn.name, SimpleAnim.CalAnimationTime(tn.gameObject));
            }
        }
    }

    public void Play(string _name)
    {
        FindAnims();

        // Switching off and on again fires OnEnable, which restarts animations that play when
        // enabled. An unknown name throws KeyNotFoundException.
        mDicAnim[_name].SetActive(false);
        mDicAnim[_name].SetActive(true);
    }

    public float GetLength(string _name)
    {
        FindAnims();
        return mDicAnimLength[_name];
    }
}
