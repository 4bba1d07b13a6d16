/*
 * Shows or hides one target object on Play, either at once or after a scaled-time delay, and puts
 * it back in the opposite state on Awake and Stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapSkin : MapSkin_Base
{
	public bool toActive = true;

	public Transform m_target;

	public float delay = 0;

	void Awake()
	{
		m_target.gameObject.SetActive(!toActive);	
	}

	public override void Play()
	{
		// Only a delay of exactly zero skips the coroutine.
		if(delay == 0f)
		{
			m_target.gameObject.SetActive(toActive);	
		}
		else
		{
			StartCoroutine(DelayPlay());
		}
	}

	IEnumerator DelayPlay()
	{
		yield return new WaitForSeconds(delay);

		m_target.gameObject.SetActive(toActive);
	}

	public override void Stop()
	{
		StopAllCoroutines();
		m_target.gameObject.SetActive(!toActive);	
	}

}
