/*
 * Debug helpers: Initialize registers this as the shared instance and can wipe saved player data,
 * while the other methods grant 1000 gold with a UI refresh or clear progression.
 */
using UnityEngine;

public class DebugTools : MonoBehaviour {

	public static DebugTools instance;

	public bool deletePlayerPrefs;
	
	public float minDamageTaken;
	public float maxDamageTaken;

	public void Initialize() {
		instance = this;
		
		if (deletePlayerPrefs) {
			GameMaster.instance.dataManager.ClearPlayerData();
		}
	}
	
	public void CheatGold() {
		PlayerData data = GameMaster.instance.dataManager.data.player;
		data.gold += 1000;
		GameMaster.instance.uiHandler.UpdateGold();
	}
	
	public void ResetProgression() {
		GameMaster.instance.dataManager.ClearPlayerData();
	}
}
