/*
 * Blinks a target object in a loop once Play is called: after delay, it is shown for playTime and
 * hidden for interval, repeating until Stop cancels the loop and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSkin_Loop : MapSkin_Base
{
	public float delay = 0f;
	public float playTime = 2f;
	public float interval = 5f;



	public GameObject target;

	void Awake ()
	{
		target.SetActive(false);
	}

	public override void Play()
	{
		StartCoroutine(PlayRoutine());
	}

	IEnumerator PlayRoutine()
	{
		yield return new WaitForSeconds(delay);

		// With the defaults 0, 2 and 5, the target is visible from 0 to 2 s, 7 to 9 s, 14 to 16 s,
		// and so on.
		while(true)
		{
			target.SetActive(true);
			yield return new WaitForSeconds(playTime);
			target.SetActive(false);
			yield return new WaitForSeconds(interval);

		}
	}

	public override void Stop()
	{
		StopAllCoroutines();

		target.SetActive(false);
	}
}
