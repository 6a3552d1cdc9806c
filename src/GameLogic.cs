using UnityEngine;

public class GameLogic : MonoBehaviour
{
	public float bestTravelDistance;

	/// <summary>
	/// Begins a new round: muscle power and every body part's hit points back to their maximum.
	/// </summary>
	public void ResetGame(bool restartMusic)
	{
		Character character = Character.instance;
		character.currentMusclePower = character.maxMusclePower;
		character.isDead = false;

		foreach (BodyPart bp in character.GetComponentsInChildren<BodyPart>())
			bp.currentHitpoints = bp.maxHitpoints;

		if (restartMusic)
			AudioManager.instance.PlayMusic("MusicLoop");
	}
}
