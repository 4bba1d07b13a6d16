/*
 * Counts and removes each mini game coin that enters its 2D trigger; every entering object must
 * carry MiniGame_Coin.
 */
using UnityEngine;

public class MiniGame_CoinCollector : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D collision)
	{
		collision.gameObject.GetComponent<MiniGame_Coin>().PlayGetSound();

		MiniGame1.ins.minigameScore.PlusCatchCount(1);
		Destroy(collision.gameObject);
		// The effect receives the count after this coin's increment.
		UiMiniGameCoinGet.ins.EffectGet(MiniGame1.ins.minigameScore.catchCount);
	}
}
