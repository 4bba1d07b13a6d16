/*
 * Builds the mini game's coin layout under one object and records the highest, lowest and furthest
 * coin local positions for other code to query. Ready creates the single instance under MiniGame1
 * on its first call. InitlizeCoins then picks one of three layouts at random, and Kill destroys
 * the object with every coin parented to it.
 */
using UnityEngine;
using System;

public class MiniGame_Coins : MonoBehaviour
{
	public static MiniGame_Coins ins { get; private set; }

	public GameObject resCoin;
	Vector3 coinTopPosition;
	Vector3 coinBottomPosition;
	Vector3 coinLastPosition;

	internal static void Ready()
	{
		if(ins != null)
		{
			return;
		}

		ins = PUtil.InstanceGameObject("MiniGame/MiniGame_Coins", MiniGame1.ins.transform).GetComponent<MiniGame_Coins>();
	}

	void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	/// <summary>
	/// 미니게임은 코인 패턴이 3종류
	/// </summary>
	internal void InitlizeCoins()
	{
		// Integer Random.Range excludes its max, so pattern is 0, 1 or 2.
		int pattern = UnityEngine.Random.Range(0, 3);
		switch (pattern)
		{
			case 0:
				InitlizeCoins_0();
				break;
			case 1:
				InitlizeCoins_1();
				break;
			case 2:
				InitlizeCoins_2();
				break;
		}
	}

	void InitlizeCoins_1()
	{
		float localPosX = 1 ;
		float localPosY = 3.8f;
		float localPosZ = 0;		
		// Each pass copies the child positions of a pattern template, shifted by an offset that
		// advances 20 on x and flips y between 3.8 and -3.8, then destroys the template.
		for (var i = 0; i < Const.MINIGAME_PLACE_COIN_PATTERN_01; i++)
		{
			var origanl = PUtil.InstanceGameObject("MiniGame/MiniGame_Coin_Pattern_01", MiniGame1.ins.transform).GetComponent<TranformHolder>();
			Vector3 pos = new Vector3(localPosX, localPosY, localPosZ);

			for (int j = 0; j < origanl.allTransform.Length; j++)
			{
				var coin = Instantiate(resCoin, transform);
				coin.transform.localPosition = origanl.allTransform[j].localPosition + pos;
				CatchTopOrBottom(coin.transform.localPosition);
			}
			Destroy(origanl.gameObject);

			localPosX += 20;
			localPosY *= -1;
		}
	}
	void InitlizeCoins_2()
	{
		float x = 0;
		float intr = 0.1f;
		float minAxisY = 4.6f;
		for (int i = 0; i < Const.MINIGAME_PLACE_COIN; i++)
		{
			Vector3 pos = new Vector3();
			// x grows by 0.1 per coin, so coins sit 1.18 units apart.
			pos.x = x * 11.8f;
			pos.y = UnityEngine.Random.Range(-minAxisY, minAxisY);
			pos.z = 0;

			var coin = Instantiate(resCoin, transform);
			coin.transform.localPosition = pos;

			CatchTopOrBottom(pos);
			x += intr;
		}
	}
	void InitlizeCoins_0()
	{
		float x = 0;
		float intr = 0.1f;
		float minAxisY = 4.6f;
		for (int i = 0; i < Const.MINIGAME_PLACE_COIN; i++)
		{
			Vector3 pos = new Vector3();
			pos.x = x*11.8f;
			// Example: coin 5 has x 0.5, giving pos.x 5.9 and y of sin(1)×4.6, about 3.87.
			pos.y = (float)Math.Sin(x * 2) * minAxisY;
			pos.z = 0;

			var coin = Instantiate(resCoin, transform);
			coin.transform.localPosition = pos;

			CatchTopOrBottom(pos);
			x += intr;
		}
	}

	/// <summary>
	/// The fields start at Vector3.zero, so the top result never has y below 0, the bottom never
	/// has y above 0, and the last never has x below 0.
	/// </summary>
	void CatchTopOrBottom(Vector3 pos)
	{
		if (pos.y > coinTopPosition.y)
		{
			coinTopPosition = pos;
		}
		if (pos.y < coinBottomPosition.y)
		{
			coinBottomPosition = pos;
		}
		if(pos.x>coinLastPosition.x)
		{
			coinLastPosition = pos;
		}
	}

	public Vector3 GetLastCoinLocalPosition()
	{
		return coinLastPosition;
	}
	public Vector3 GetBestTopCoinLocalPosition()
	{
		return coinTopPosition;
	}
	public Vector3 GetBestBottomCoinLocalPosition()
	{
		return coinBottomPosition;
	}

	internal void Kill()
	{
		Destroy(gameObject);
	}
}
