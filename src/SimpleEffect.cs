using System.Collections;
using UnityEngine;

/// <summary>
/// An effect that is kept and replayed: Initlize hides it, PlayAndInActive shows it, plays its
/// particles and hides it again after the given seconds.
/// </summary>
public class SimpleEffect : MonoBehaviour
{
    ParticleSystem[] mParticles;

    public void Initlize()
    {
        mParticles = GetComponentsInChildren<ParticleSystem>(true);
        gameObject.SetActive(false);
    }

    public void PlayAndInActive(float _time)
    {
        gameObject.SetActive(true);
        StopAllCoroutines();

        for (int i = 0; i < mParticles.Length; i++)
        {
            mParticles[i].Play();
        }

        StartCoroutine(Co_InActive(_time));
    }

    IEnumerator Co_InActive(float _time)
    {
        yield return new WaitForSeconds(_time);
        gameObject.SetActive(false);
    }
}
