/*
 * Makes this object trail parentTransform smoothly while keeping the offset it had at Awake. When
 * the parent carries the same component, Awake links this one as its child, so SetLocalPosition
 * can snap every later link of the chain onto its offset at once.
 */
using UnityEngine;

public class AnimDampFollowPosition : MonoBehaviour {
    public float speed = 0.3f;
    public Transform parentTransform;

    AnimDampFollowPosition child;
    AnimDampFollowPosition parent;
    public Transform transform;
    Vector3 mInterval;

    void Awake () {
		transform = base.transform;
		parent = parentTransform.GetComponent<AnimDampFollowPosition>();
		if (parent != null)
			parent.child = this;

		mInterval = transform.position - parentTransform.position;
		speed = mInterval.magnitude * 100;
		speed = 0.05f;
	}

	public void SetLocalPosition(Vector3 pos , bool allChild) {
		transform.localPosition = pos;

		if (allChild == true) {
			for (AnimDampFollowPosition o = child; o != null; o = o.child) {
				o.SetMoveImmdiate();
			}
		}
	}

	void SetMoveImmdiate() {

		transform.position = parentTransform.position + mInterval;
	}

	Vector3 mMoveVelocity;

	void Update () {
		// SmoothDamp eases toward the offset target, and mMoveVelocity must persist between frames
		// for the easing to stay continuous.
		transform.position = Vector3.SmoothDamp(transform.position, parentTransform.position + mInterval, ref mMoveVelocity, speed);
	}
}
