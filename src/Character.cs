using UnityEngine;

/// <summary>
/// The player's ragdoll: its body parts, the bones that gear goes on, its equipment and muscle
/// power.
/// </summary>
public class Character : MonoBehaviour
{
	public static Character instance;

	/// <summary>
	/// The key that this character's loadout is saved under.
	/// </summary>
	public string characterName;
	public Equipment equipment;
	public Texture2D baseTexture;

	public BodyPart bpHead;
	public BodyPart bpTorso;
	public BodyPart bpLeftArm;
	public BodyPart bpRightArm;
	public BodyPart bpLeftLeg;
	public BodyPart bpRightLeg;

	public Rigidbody playerHead;
	public Rigidbody playerLeftHand;
	public Rigidbody playerRightHand;
	public Rigidbody playerTorsoMiddle;
	public Rigidbody playerTorsoLower;
	public Rigidbody playerPelvis;
	public Rigidbody playerLeftFoot;
	public Rigidbody playerRightFoot;

	public float maxMusclePower = 100f;
	public float currentMusclePower = 100f;
	public bool isDead;

	public void Initialize()
	{
		instance = this;
		bpHead.Initialize();
		bpTorso.Initialize();
		bpLeftArm.Initialize();
		bpRightArm.Initialize();
		bpLeftLeg.Initialize();
		bpRightLeg.Initialize();
	}

	/// <summary>
	/// Takes the given fraction of the maximum muscle power off the current one, not below 0.
	/// </summary>
	public void ReduceSpinForce(float fraction)
	{
		currentMusclePower -= maxMusclePower * fraction;
		if (currentMusclePower < 0)
			currentMusclePower = 0;
	}

	/// <summary>
	/// Detaches the head and the four limbs.
	/// </summary>
	public void ExplodeBody()
	{
		bpHead.DetachLimb();
		bpLeftArm.DetachLimb();
		bpRightArm.DetachLimb();
		bpLeftLeg.DetachLimb();
		bpRightLeg.DetachLimb();
	}
}
