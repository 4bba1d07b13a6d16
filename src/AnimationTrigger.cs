/*
 * Relays animation event calls to subscribers as string keys.
 */
using System;
using UnityEngine;

public class AnimationTrigger : MonoBehaviour
{
    public event Action<string> onMessage = (message) => { };

    public void CallFromAnimation(string key)
    {
        this.onMessage(key);
    }
}
