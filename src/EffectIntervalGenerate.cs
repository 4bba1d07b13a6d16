/*
 * Spawns copies of res at this object's position, shifted by offsetZ on z, for as long as the
 * coroutine runs. On enable it waits startDelay if positive, then spawns at random intervals.
 * Spawns have no parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectIntervalGenerate : MonoBehaviour
{
    public float minDelay = 1f;
    public float maxDelay = 1f;

    public float offsetZ = -1f;

    public float startDelay;
    public GameObject res;

    void OnEnable()
    {
        StartCoroutine(AutoGenerateRoutine());
    }

    IEnumerator AutoGenerateRoutine()
    {
        if(startDelay > 0)
            yield return new WaitForSeconds(startDelay);

        while(true)
        {
            GenerateSamePosition();
            // The float overload of Random.Range picks between the two bounds; the defaults of 1
            // and 1 give a spawn every second.
            yield return new WaitForSeconds(Random.Range(minDelay, maxDelay));
        }
    }

    void GenerateSamePosition()
    {
        Vector3 pos = transform.position;
        pos.z += offsetZ;
        GameObject.Instantiate(res, pos, Quaternion.identity);
    }
}
