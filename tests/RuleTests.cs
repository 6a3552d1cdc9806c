/*
 * Checks the number rules behind the jobs: how prices fall with each purchase level, how item
 * stats follow the enhancement level and leave on unequip, how hit force turns into damage, and
 * how PlayAudio picks a clip and keeps its cooldown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void EachPurchaseLevelHalvesThePriceRoundedUp()
	{
		player.gold = 1000;
		List<int> gold = new List<int>();
		// The helmet costs 100, then 50, then 25. The ring costs 75, then 38, since 37.5 rounds
		// up.
		foreach (GameObject item in new[] { game.armory.helmets[0], game.armory.helmets[0], game.armory.helmets[0], game.armory.rings[0], game.armory.rings[0] })
		{
			game.armory.BuyItem(item);
			gold.Add(player.gold);
		}
		Assert.Equal(new[] { 900, 850, 825, 750, 712 }, gold);
	}

	[Fact]
	public void ReequippingReplacesTheOldItemAndStatsFollowTheEnhancementLevel()
	{
		// Two armory entries raise the helmet to +50 hitpoints and +11 resistance over the bare
		// head's 100 and 25. Equipping it twice still leaves one Item under the head.
		game.armory.SaveToArmory("IronHelmet");
		game.armory.SaveToArmory("IronHelmet");

		game.armory.EquipItem(game.armory.helmets[0]);
		game.armory.EquipItem(game.armory.helmets[0]);
		Assert.Equal(150f, character.bpHead.maxHitpoints);
		Assert.Equal(36f, character.bpHead.impactResistance, 4);
		Assert.Single(character.playerHead.transform.GetComponentsInChildren<Item>());

		game.armory.UnequipSlot((int)ItemSlotType.Helmet, true);
		Assert.Equal(100f, character.bpHead.maxHitpoints);
		Assert.Equal(25f, character.bpHead.impactResistance, 4);
	}

	[Fact]
	public void DamageStartsAboveResistanceIsCappedAndDoubledAndAHalfForHeadAndTorso()
	{
		// A force of 10 does no damage. With 1000 hitpoints so that nothing breaks, a force of 400
		// takes 150 from the leg but 375 from the torso and the head, two and a half times as
		// much.
		Hit(character.playerLeftFoot, 10f);
		Assert.Equal(100f, character.bpLeftLeg.currentHitpoints);

		foreach (BodyPart part in new[] { character.bpLeftLeg, character.bpTorso, character.bpHead })
			part.currentHitpoints = 1000f;
		Hit(character.playerLeftFoot, 400f);
		Hit(character.playerPelvis, 400f);
		Hit(character.playerHead, 400f);
		Assert.Equal(new[] { 850f, 625f, 625f }, new[] { character.bpLeftLeg.currentHitpoints, character.bpTorso.currentHitpoints, character.bpHead.currentHitpoints });
	}

	[Fact]
	public void PlayAudioClampsItsParameterOntoTheSubGroupsAndKeepsItsCooldown()
	{
		AudioManager audio = game.audioManager;
		Log();
		// Values of -5, 50 and 500 over a range of 100 pick VoicePain0, 1 and 2, so out-of-range
		// values clamp to the first and last clip. Without a range, 50 picks VoicePain0.
		audio.PlayAudio("VoicePain", -5f, 100f);
		audio.PlayAudio("VoicePain", 50f, 100f);
		audio.PlayAudio("VoicePain", 500f, 100f);
		audio.PlayAudio("VoicePain", 50f);
		// Four CollectCoin calls must give three plays: the cooldown drops one call made within
		// it, and 13 frames later a flagged call plays again.
		audio.PlayAudio("CollectCoin", 0f, 0f, true);
		audio.PlayAudio("CollectCoin", 0f, 0f, true);
		audio.PlayAudio("CollectCoin");
		for (int frame = 0; frame < 13; frame++)
			Engine.Frame(Program.FrameStep);
		audio.PlayAudio("CollectCoin", 0f, 0f, true);

		// Field 2 of a line split at spaces is the clip name, as in "EffectsSource plays
		// CollectCoin0 once".
		string[] played = Log().Split('\n').Where(line => line.Contains("VoicePain") || line.Contains("CollectCoin")).ToArray();
		Assert.Equal(new[] { "VoicePain0", "VoicePain1", "VoicePain2", "VoicePain0", "CollectCoin0", "CollectCoin0", "CollectCoin0" },
			played.Select(line => line.Split(' ')[2]));
	}
}
