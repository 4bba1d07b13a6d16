/*
 * Plays a mini game coin's pickup sound as a one-shot through the sound manager.
 */
using UnityEngine;

public class MiniGame_Coin : MonoBehaviour
{
	public AudioClip clipCoinGet;

	public void PlayGetSound()
	{
		PSoundManager.ins.PlayOneShot(clipCoinGet);
	}
}
