/*
 * Twinkles a decorative star at random spots in the upper part of the view. After a random delay
 * of 1 to 10 s, each cycle picks a sprite, scale and position, then fades in over 1 s while
 * rotating. It stays about 3 to 6 s more, fades out over 1 s, and hides for 3 to 6 s before the
 * next cycle. Disabling the object stops the cycle, and enabling it starts again from zero alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecoStar : MonoBehaviour {

	FSM fsm = new FSM();

	public SpriteRenderer mySpriteRenderer;
	public AnimSpriteAlpha animSpriteAlpha;
	public AnimRotate animRotate;

	public Sprite starSprite1;
	public Sprite starSprite2;

	void Start()
	{
		Play();
	}

	void OnEnable()
	{
		Play();
	}

	void OnDisable()
	{
		Stop();
	}

	void Stop()
	{
		if(fsm.currentState == State.PLAY)
		{
			fsm.ChangeState(State.STOP, null);
		}
	}

	void Play()
	{
		// Play runs only from NONE or STOP, so the back-to-back OnEnable and Start calls on first
		// activation start a single routine.
		if(fsm.currentState == State.NONE || fsm.currentState == State.STOP)
		{
			fsm.ChangeState(State.PLAY, StopAllCoroutines);
			SpriteAlphaZero();
			StartCoroutine(PlayRoutine());
		}
	}

	void SpriteAlphaZero()
	{
		mySpriteRenderer.color = PUtil.ChangeAlpha(mySpriteRenderer.color, 0);
	}

	IEnumerator PlayRoutine()
	{
		yield return new WaitForSeconds(Random.Range(1f,10f));

		while(true)
		{
			ChangeSpriteRandom();
			ScaleRandom();
			RandomPosition();
			
			float fadeTime = 1f;
			animSpriteAlpha.FadeIn(fadeTime);
			animRotate.Play(-45);
			// This wait includes the 1 s fade-in, so the star is fully visible for 3 to 6 s.
			yield return new WaitForSeconds(fadeTime+Random.Range(3f, 6f));

			animSpriteAlpha.FadeOut(fadeTime);
			yield return new WaitForSeconds(fadeTime);
			animRotate.Stop();

			yield return new WaitForSeconds(fadeTime+Random.Range(2f, 5f));
		}
	}

	void RandomPosition()
	{
		var viewportPoint = new Vector3();
		viewportPoint.x = Random.Range(0f,1f);
		// Viewport y from 0.4 to 1 keeps stars in the upper 60 percent of the screen.
		viewportPoint.y = Random.Range(0.4f, 1f);
		var pos = PGameCam.Ins.Cam.ViewportToWorldPoint(viewportPoint);
		pos.z = 0;

		transform.position = pos;
		// After placing the star in world space, local z is zeroed so the star sits in its
		// parent's plane.
		pos = transform.localPosition;
		pos.z = 0;
		transform.localPosition = pos;
	}

	void ScaleRandom()
	{
		var scale = Random.Range(0.25f, 1f);
		// Only the sprite's transform is scaled, so the root position set by RandomPosition is
		// unaffected.
		mySpriteRenderer.transform.localScale = new Vector3(scale, scale, scale);
	}

	void ChangeSpriteRandom()
	{
		// The integer Range excludes its upper bound, so this yields 0 or 1, giving each sprite an
		// even chance.
		if(Random.Range(0, 2)==0)
		{
			mySpriteRenderer.sprite = starSprite1;
		}
		else
		{
			mySpriteRenderer.sprite = starSprite2;
		}
	}
}
