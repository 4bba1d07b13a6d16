using System.Collections;
using UnityEngine;

/// <summary>
/// An effect made for one use: Play puts it in place, plays its particles and destroys it after
/// lifeTime seconds.
/// </summary>
public class SimpleOneShotEffect : MonoBehaviour
{
    public float lifeTime = 2f;

    public void Play(Vector3 _pos, Quaternion _rot)
    {
        transform.position = _pos;
        transform.rotation = _rot;

        ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Play();
        }

        StartCoroutine(Co_Kill());
    }

    IEnumerator Co_Kill()
    {
        yield return new WaitForSeconds(lifeTime);
        Destroy(gameObject);
    }
}
