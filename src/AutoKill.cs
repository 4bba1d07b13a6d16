/*
 * Destroys its GameObject killTime seconds after it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoKill : MonoBehaviour
{

    public float killTime = 3f;

    private void OnEnable()
    {
        StartCoroutine(this.AutoKillRoutine());
    }

    private IEnumerator AutoKillRoutine()
    {
        // Disabling the object stops this coroutine, so the timer restarts on re-enable.
        yield return new WaitForSeconds(this.killTime);

        GameObject.Destroy(this.gameObject);
    }
}
