/*
 * Common base that map skin effects implement, each carrying a skin code and a Play and Stop.
 */
using UnityEngine;

public abstract class MapSkin_Base : MonoBehaviour
{
	public int skin_code = 1;

	public abstract void Play();

	public abstract void Stop();
}
