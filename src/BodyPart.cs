/*
 * Holds hitpoints and impact resistance for one limb, applies damage reported by its BodySubParts
 * and drives the limb's shader feedback. TakeDamage subtracts hitpoints, starts a flash and tints
 * bruising; at zero it explodes the body for the torso or detaches the limb otherwise. Update
 * fades the flash over limbFlashDuration. Initialize must run before damage arrives because it
 * caches the materials.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour 
{
	public BodyParts bodyPart;
	public float maxHitpoints = 100f;
	public float currentHitpoints = 100f;
	public float impactResistance = 25f;
	public Joint limbAttachment;
	public MeshRenderer[] detachmentDetails;

	private float limbFlashDuration = 0.2f;
	private float limbFlashTimer;
	public Material limbMat;
	private Material hairMat;
	private UIHandler uiHandler;

	public void Initialize()
	{
		// Reading .material gives this renderer its own material copy, so bruise and flash values
		// affect only this limb; the head also caches its hair material through a fixed hierarchy
		// path.
		limbMat = GetComponent<SkinnedMeshRenderer>().material;
		uiHandler = GameMaster.instance.uiHandler;

		if (bodyPart==BodyParts.Head)
			hairMat = transform.parent.transform.Find("COM/Bone_Pelvis/Bone_LowerTorso/Bone_UpperTorso/Bone_Head/Hair").GetComponent<Renderer>().material;
	}

	public void TakeDamage(float amount)
	{
		currentHitpoints -= amount;
		FlashLimb();

		// Losing the torso explodes the whole body; the head and other limbs detach, with a
		// smaller spin reduction for ordinary limbs.
		if (currentHitpoints<=0)
		{
			if (bodyPart==BodyParts.Torso)
			{
				Character.instance.ReduceSpinForce(1.0f);
				Character.instance.ExplodeBody();
			}
			else if (bodyPart==BodyParts.Head)
			{
				Character.instance.ReduceSpinForce(1.0f);
				DetachLimb();
				AudioManager.instance.MuteVoice(true);
			}
			else
			{
				Character.instance.ReduceSpinForce(0.25f);
				DetachLimb();
			}
		}

		if (Character.instance.currentMusclePower==0 && Character.instance.isDead==false)
		{
			AudioManager.instance.PlaySingle("Death");
			Character.instance.isDead = true;
		}

		// Bruising rises as hitpoints fall, so 25 of 100 gives 0.75; the value stops updating once
		// the limb is gone.
		if (currentHitpoints > 0)
			limbMat.SetFloat("_BruiseValue", (1.0f - (currentHitpoints/maxHitpoints)));
	}

	public void DetachLimb()
	{
		if (limbAttachment!=null)
		{
			// A break force of 0 makes the joint break on the next physics step, freeing the limb.
			limbAttachment.breakForce = 0;
			limbAttachment.transform.GetComponent<BodySubPart>().enabled = false;
			BodySubPart[] childParts = limbAttachment.transform.GetComponentsInChildren<BodySubPart>();
			AudioManager.instance.PlayAudio("LooseLimb");
			AudioManager.instance.PlayAudio("VoicePain", 150f, 150f, false, true);
			EffectManager.instance.SplatBlood(limbAttachment.transform.position);

			foreach (BodySubPart bsp in childParts)
			{
				bsp.gameObject.layer = 0;
				bsp.enabled = false;
			}

			if (detachmentDetails!=null)
			{
				foreach (MeshRenderer mr in detachmentDetails)
				{
					mr.enabled = true;
					mr.GetComponentInChildren<ParticleSystem>().Play();
				}
			}
		}
	}

	public void FlashLimb()
	{
		limbFlashTimer = limbFlashDuration;
	}

	private void Update()
	{
		// Flash strength falls linearly with the remaining timer, so 0.1 of 0.2 seconds gives 0.5;
		// once the timer drops below zero the value is held at 0.
		if (limbFlashTimer > 0)
		{
			limbFlashTimer -= Time.deltaTime;
			limbMat.SetFloat("_FlashValue", Mathf.Lerp(0.0f,1.0f,limbFlashTimer/limbFlashDuration));
			if (bodyPart==BodyParts.Head)
				hairMat.SetFloat("_FlashValue", Mathf.Lerp(0.0f,1.0f,limbFlashTimer/limbFlashDuration));
		}
		else if (limbFlashTimer < 0)
		{
			limbMat.SetFloat("_FlashValue", 0);
			if (bodyPart==BodyParts.Head)
				hairMat.SetFloat("_FlashValue", 0);
		}
	}
}
