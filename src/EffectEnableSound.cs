/*
 * Plays clipSound each time this object is enabled.
 */
using UnityEngine;

public class EffectEnableSound : MonoBehaviour
{
    public AudioClip clipSound;

    void OnEnable()
    {
        PSoundManager.ins.PlayOneShot(clipSound);
    }
}
