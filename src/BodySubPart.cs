/*
 * Turns collisions on one body collider into damage on its parent BodyPart, plus sounds and
 * effects. The impact force is the relative velocity's component along the contact normal, times
 * 2.5.
 */
using UnityEngine;

public class BodySubPart : MonoBehaviour 
{
	public BodyPart parentPart;
	public ItemMaterial itemMaterial;
	private Rigidbody ownRigidbody;
	private string curImpactSound = "BodyImpact";

	void Awake()
	{
		ownRigidbody = GetComponent<Rigidbody>();
	}

	void OnCollisionEnter(Collision col)
	{
		float impactForce = Vector3.Dot(col.contacts[0].normal, col.relativeVelocity) * 2.5f;

		// Damage needs a force above the part's impactResistance and a living part; it is capped
		// at 150, and torso or head hits are multiplied by 2.5, so a force of 200 deals 375 to the
		// torso.
		if (impactForce > parentPart.impactResistance && parentPart.currentHitpoints > 0)
		{
			float damageAmount = impactForce;

			if (damageAmount > 150)
				damageAmount = 150;

			if (parentPart.bodyPart==BodyParts.Torso || parentPart.bodyPart==BodyParts.Head)
				parentPart.TakeDamage(damageAmount * 2.5f);
			else
				parentPart.TakeDamage(damageAmount);
			AudioManager.instance.PlayAudio("VoicePain", Toolbox.RemapValue(damageAmount, parentPart.impactResistance, 70f, 0f, 25f), 25, true, true);
			EffectManager.instance.ThrowLargeRockPieces(col.contacts[0].point);
		}

		if (impactForce > 5)
		{
			// The impact sound follows the material set by Armory; a material not listed keeps the
			// previous sound.
			if (itemMaterial==ItemMaterial.Leather)
			{
				curImpactSound = "BodyImpact";
			}
			else
			if (itemMaterial==ItemMaterial.Metal)
			{
				curImpactSound = "MetalImpact";
			}
			else
			if (itemMaterial==ItemMaterial.Wood)
			{
				curImpactSound = "LightWoodImpact";
			}

			AudioManager.instance.PlayAudio(curImpactSound, Toolbox.RemapValue(impactForce, 5, 50f, 0, 25f), 25);
			EffectManager.instance.PuffDust(col.contacts[0].point);
			EffectManager.instance.ThrowSmallRockPieces(col.contacts[0].point);
		}
	}
}
