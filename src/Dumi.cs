/*
 * Destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;

public class Dumi : MonoBehaviour {
    private void Awake()
    {
        DestroyImmediate(gameObject);
    }
}
