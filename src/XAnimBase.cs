/*
 * Base for the XAnim components. Each one reports its duration through GetLength.
 */
using DG.Tweening;
using UnityEngine;

public abstract class XAnimBase : MonoBehaviour {
    public abstract float GetLength();
}
