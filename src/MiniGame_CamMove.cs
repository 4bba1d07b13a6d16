/*
 * Smoothly moves a rig toward the mini game player plus an offset, clamped to the limit bounds,
 * and copies its world position onto the game camera in every LateUpdate. Awake disables the
 * component, so nothing moves until In_Play enables it. Initlize must run first, because it caches
 * the transforms that SetPos and LateUpdate use.
 */
using UnityEngine;

public class MiniGame_CamMove : MonoBehaviour
{
	public static MiniGame_CamMove ins { get; private set; }

	void Awake()
	{
		ins = this;
		this.enabled = false;
	}

	public Vector3 offset = new Vector3(5, 0, 0);

	Transform targetCam;
	Transform targetPlayer;
	Transform myTn;

	FSM fsm = new FSM();
	public void Initlize()
	{
		myTn = transform;
		targetCam = PGameCam.Ins.transform;
		targetPlayer = MiniGame_Player.ins.transform;
	}

	void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	internal void SetPos(Transform tn)
	{
		myTn.localPosition = tn.localPosition + offset;
		SyncCamPos();
	}

	internal void In_Play()
	{
		if(fsm.currentState != State.PLAY)
		{
			fsm.ChangeState(State.PLAY, Out_Play);

			this.enabled = true;
		}
	}

	internal void In_Stop()
	{
		if (fsm.currentState != State.STOP)
		{
			fsm.ChangeState(State.STOP, null);

			this.enabled = false;
		}
	}

	Vector3 moveVelocity;
	public Vector3 limitMin = new Vector3(0, -10, 0);
	public Vector3 limitMax = new Vector3(100, 10, 0);
	void LateUpdate ()
	{
		Vector3 pos = targetPlayer.localPosition + offset;

		// Example: a player at x 98 with offset 5 gives 103, which is clamped to limitMax.x 100
		// unless SetEndPos changed it.
		pos.x = Mathf.Clamp(pos.x, limitMin.x, limitMax.x);
		pos.y = Mathf.Clamp(pos.y, limitMin.y, limitMax.y);
		pos.z = 0;


		// SmoothDamp eases toward the clamped point over roughly 0.3 s, keeping its speed in
		// moveVelocity between frames.
		myTn.localPosition = Vector3.SmoothDamp(myTn.localPosition, pos, ref moveVelocity, 0.3f);

		SyncCamPos();
	}

	internal void SetEndPos(float _endX)
	{
		limitMax.x = _endX;
	}

	void SyncCamPos()
	{
		targetCam.position = myTn.position;
	}
	void Out_Play()
	{
		this.enabled = false;
	}
}
