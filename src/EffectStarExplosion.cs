/*
 * Pooled star effect: Play moves it and shows it for one second, then hides it and pushes it back
 * to the effect pool.
 */
using common;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectStarExplosion : MonoBehaviour
{
    [Header("-수동연결-")]
    public Transform mTn;

    public void Play(Vector3 pos)
    {
        mTn.position = pos;
        // Activated before StartCoroutine, because a coroutine cannot start on an inactive object.
        gameObject.SetActive(true);

        StartCoroutine(CoPlay());
    }

    IEnumerator CoPlay()
    {
        yield return new WaitForSeconds(1f);

        gameObject.SetActive(false);
        GameEffect.Ins.PoolEffectStarExplosion.Push(this);
    }
}
