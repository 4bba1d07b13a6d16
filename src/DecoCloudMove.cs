/*
 * Drifts a decorative cloud horizontally across the camera area, again and again. Each pass picks
 * new start and end points and a new random speed, moves until it reaches the end, and then starts
 * the next pass. The first pass after enabling begins at a random x so clouds already appear on
 * screen. Later passes begin just outside the scissor width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecoCloudMove : MonoBehaviour {

    FSM mFsm = new FSM();

	public DirectionType direction;

    public float speedMix = 1;
    public float speedMax = 3;
    float mSpeed = 1;

    public void OnEnable()
    {
        // Resetting mFirst each time the cloud is enabled makes the first pass start somewhere
        // inside the view.
        mFirst = true;
        In_SimpleMove();
    }

	bool mFirst;
	void In_SimpleMove()
	{
		mFsm.ChangeState(State.PLAY, StopAllCoroutines);
		StartCoroutine(Co_SimpleMove());
	}

	Vector3 mStartPos;
	Vector3 mEndPos;
	IEnumerator Co_SimpleMove()
	{
		SetRandomPosition_Start_End();
        SetRandomSpeed();

		transform.localPosition = mStartPos;

		while(true)
		{
			// Movement is in local space at mSpeed units per second, and MoveTowards stops exactly
			// at mEndPos, which ends the loop.
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, mEndPos, Time.deltaTime*mSpeed);
			if(transform.localPosition == mEndPos)
			{
				break;
			}
			yield return null;
		}

		mFirst = false;
		In_SimpleMove();
	}

	void SetRandomPosition_Start_End()
	{
		float x = 0;
		// The extra 3 units keeps the cloud beyond the edge. For example, sizeX 5 gives a margin
		// of 8, so a later left-moving pass runs from x 8 to -8.
		var margin_x = PGameCam.Ins.cameraScissor.sizeX+3;

		if(mFirst)
		{
			x = Random.Range(-margin_x, margin_x);
		}
		else
		{
			x = PGameCam.Ins.cameraScissor.sizeX+3;
		}

		mStartPos = new Vector3(x, Random.Range(-4f,9f), 0);

		mEndPos = mStartPos;

		if(direction == DirectionType.Left)
		{
			mEndPos.x = -margin_x;
		}
		else
		{
			// Moving right mirrors the start, so a random first x of 2 starts at -2 and ends at
			// the margin.
			mStartPos.x = -x;
			mEndPos.x = margin_x;
		}
	}

    void SetRandomSpeed()
    {
        mSpeed = Random.Range(speedMix, speedMax);
    }
}
