/*
 * Spins its transform around local Z while the component is enabled; Play and Stop toggle enabled,
 * and ResetRotation snaps back to identity.
 */
using UnityEngine;

public class PAutoRotation : MonoBehaviour {
    public float speed = -90;

    private float mAngleZ;
    private Transform mTn;

    void Awake() {
        mTn = transform;
        mAngleZ = mTn.localRotation.eulerAngles.z;
    }

    void Update() {
        // Speed is in degrees per second, so the default -90 gives a quarter turn each second.
        mTn.Rotate(0, 0, Time.deltaTime * speed);
    }

    internal void Play() {
        enabled = true;
    }

    internal void Stop() {
        enabled = false;
    }

    internal void ResetRotation() {
        mTn.localRotation = Quaternion.identity;
    }
}
