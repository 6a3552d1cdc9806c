/*
 * Adds one gold on any trigger contact, refreshes the gold display and spark, and deactivates the
 * coin so it counts only once.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	void OnTriggerEnter(Collider col)
	{
		PlayerData pData = GameMaster.instance.dataManager.data.player;
		pData.gold += 1;
		GameMaster.instance.uiHandler.goldAnimator.SetTrigger("Wobble");
		GameMaster.instance.uiHandler.UpdateGold();
		EffectManager.instance.goldSpark.gameObject.transform.position = transform.position;
		EffectManager.instance.goldSpark.Play();
		gameObject.SetActive(false);
		AudioManager.instance.PlayAudio("CollectCoin");
	}
}
