/*
 * Makes this object ease toward parent's position plus the offset measured at Awake, using
 * SmoothDamp with a smooth time of 0.03 seconds and a velocity kept across frames.
 */
using UnityEngine;

public class UiGameStageFollowParent : MonoBehaviour {
    public Transform parent;
    public Transform transform;
    Vector3 mInterval;
    float speed;

    void Awake() {
        transform = base.transform;

        mInterval = transform.position - parent.position;
        speed = mInterval.magnitude * 100;
        speed = 0.03f;
    }

    Vector3 mMoveVelocity;

    void Update() {
        transform.position = Vector3.SmoothDamp(transform.position, parent.position + mInterval, ref mMoveVelocity, speed);
    }
}
