using UnityEngine;

/// <summary>
/// Plays the particle effects of the game at the points where they happen.
/// </summary>
public class EffectManager : MonoBehaviour
{
	public static EffectManager instance;

	public ParticleSystem goldSpark;
	public ParticleSystem bloodSplat;
	public ParticleSystem largeRockPieces;
	public ParticleSystem smallRockPieces;
	public ParticleSystem dustPuff;

	public void Initialize()
	{
		instance = this;
	}

	public void SplatBlood(Vector3 point)
	{
		PlayAt(bloodSplat, point);
	}

	public void ThrowLargeRockPieces(Vector3 point)
	{
		PlayAt(largeRockPieces, point);
	}

	public void ThrowSmallRockPieces(Vector3 point)
	{
		PlayAt(smallRockPieces, point);
	}

	public void PuffDust(Vector3 point)
	{
		PlayAt(dustPuff, point);
	}

	private void PlayAt(ParticleSystem effect, Vector3 point)
	{
		effect.gameObject.transform.position = point;
		effect.Play();
	}
}
