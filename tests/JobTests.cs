using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CodeStage.AntiCheat.ObscuredTypes;
using Harpoon;
using Harpoon.Metrics;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, through the example's scene as GameMaster starts it.
/// </summary>
public class JobTests : SceneTest
{
	[Fact]
	public void StartMakesAndSavesANewPlayerShowsGoldAndStartsTheCountdown()
	{
		// The fixture's start is the only step here, so the save file and the GUID player id must
		// already exist before anything else runs.
		Assert.True(File.Exists(Path.Combine(dataPath, "saveGameData")));
		Assert.True(Guid.TryParse(player.id, out _));
		string log = Log();
		Assert.Contains("GoldText: 0", log);
		Assert.Contains("Countdown: 3", log);
		Assert.Same(game, GameMaster.instance);
	}

	[Fact]
	public void EquippingAddsStatsPlacesTheItemAndOverlaysItsTexture()
	{
		// Pixel 0 of the helmet's overlay is made red before equipping, so the combined texture
		// read back from a limb material can be checked for it: pixel 0 comes through red, and the
		// untouched pixel 1 stays white.
		Texture2D overlay = game.armory.helmets[0].GetComponent<Item>().textureOverlay;
		Color[] pixels = overlay.GetPixels();
		pixels[0] = new Color(1, 0, 0, 1);
		overlay.SetPixels(pixels);

		game.armory.EquipItem(game.armory.helmets[0]);
		// The bare head has 100 hitpoints, 25 resistance and mass 1, as the unequip test shows.
		// The helmet therefore adds 40, 10 and 2, and current hitpoints rise with the new maximum.
		Assert.Equal(140f, character.bpHead.maxHitpoints);
		Assert.Equal(140f, character.bpHead.currentHitpoints);
		Assert.Equal(35f, character.bpHead.impactResistance);
		Assert.Equal(3f, character.playerHead.mass);
		GameObject helmet = character.equipment.equipment[(int)ItemSlotType.Helmet].equippedItem;
		Assert.Equal("IronHelmet", helmet.name);
		Assert.Same(character.playerHead.transform, helmet.transform.parent);
		Assert.Equal(ItemMaterial.Metal, character.playerHead.GetComponent<BodySubPart>().itemMaterial);
		Color[] combined = character.bpLeftLeg.limbMat.GetTexture("_MainTexture").GetPixels();
		Assert.Equal(new Color(1, 0, 0, 1), combined[0]);
		Assert.Equal(new Color(1, 1, 1, 1), combined[1]);

		game.armory.EquipItem(game.armory.gloves[0]);
		// Gloves fill both hands from one slot. The left glove is equippedItem, and the right is
		// equippedItemRight, mirrored by a z scale of -1.
		ItemSlot gloves = character.equipment.equipment[(int)ItemSlotType.Gloves];
		Assert.Same(character.playerLeftHand.transform, gloves.equippedItem.transform.parent);
		Assert.Same(character.playerRightHand.transform, gloves.equippedItemRight.transform.parent);
		Assert.Equal(-1f, gloves.equippedItemRight.transform.localScale.z);
		Assert.Equal(120f, character.bpRightArm.maxHitpoints);
	}

	[Fact]
	public void UnequippingRemovesTheItemAndItsStats()
	{
		game.armory.EquipItem(game.armory.helmets[0]);
		ItemSlot slot = character.equipment.equipment[(int)ItemSlotType.Helmet];
		GameObject helmet = slot.equippedItem;

		game.armory.UnequipSlot((int)ItemSlotType.Helmet, true);
		// A destroyed UnityEngine object compares as false, so this checks that the helmet object
		// itself is gone, not just unlinked from the slot.
		Assert.False(helmet);
		Assert.Null(slot.equippedItem);
		// Every stat returns to the bare head: 140 back to 100 hitpoints, 35 to 25 resistance,
		// mass 3 to 1, and the sound material from Metal back to Leather.
		Assert.Equal(100f, character.bpHead.maxHitpoints);
		Assert.Equal(25f, character.bpHead.impactResistance);
		Assert.Equal(1f, character.playerHead.mass);
		Assert.Equal(ItemMaterial.Leather, character.playerHead.GetComponent<BodySubPart>().itemMaterial);
	}

	[Fact]
	public void BuyingTakesTheGoldSavesTheLevelAndReportsThePurchase()
	{
		// With 200 gold, the first helmet costs 100. The save file is then read back
		// independently, with no explicit Save call, to show that the purchase already reached
		// disk with armory level 1 for IronHelmet.
		player.gold = 200;
		game.armory.BuyItem(game.armory.helmets[0]);

		Assert.Equal(100, (int)player.gold);
		GameData saved = new GameData(File.ReadAllBytes(Path.Combine(dataPath, "saveGameData")));
		Assert.Equal(1, saved.characterArmory["IronHelmet"]);
		Assert.Equal(100, (int)saved.player.gold);
		Assert.Contains("Metrics event PurchaseItem: item=IronHelmet cost=100 currency=Soft", Log());
	}

	[Fact]
	public void ASavedLoadoutIsEquippedAtTheNextStart()
	{
		game.armory.EquipItem(game.armory.helmets[0]);
		game.armory.EquipItem(game.armory.gloves[0]);
		game.armory.SaveEquipment();
		game.dataManager.Save();

		// Restart starts the game over from the save file. The 140 head hitpoints show that the
		// helmet's stats are applied again, not just its object placed.
		Restart();
		Assert.Equal("IronHelmet", character.equipment.equipment[(int)ItemSlotType.Helmet].equippedItem.name);
		Assert.Equal("LeatherGloves", character.equipment.equipment[(int)ItemSlotType.Gloves].equippedItem.name);
		Assert.Equal(140f, character.bpHead.maxHitpoints);
	}

	[Fact]
	public void GameDataSavedOnDiskLoadsBackWhole()
	{
		player.gold = 42;
		player.score = 3.5f;
		player.trickster = true;
		game.dataManager.data.characterArmory["IronHelmet"] = 2;
		game.dataManager.data.characterEquipment["Ragdoll"] = new List<string> { "IronHelmet" };
		game.dataManager.Save();
		// Save leaves totalPlayTime above zero even though the test never set it. A fresh
		// DataManager must then read every field back, including the obscured gold and score.
		Assert.True(game.dataManager.data.totalPlayTime > 0);

		DataManager loaded = new DataManager();
		loaded.Load();
		Assert.Equal(player.id, loaded.data.player.id);
		Assert.Equal(42, (int)loaded.data.player.gold);
		Assert.Equal(3.5f, (float)loaded.data.player.score);
		Assert.True(loaded.data.player.trickster);
		Assert.Equal(2, loaded.data.characterArmory["IronHelmet"]);
		Assert.Equal("IronHelmet", loaded.data.characterEquipment["Ragdoll"][0]);
		Assert.Equal(game.dataManager.data.totalPlayTime, loaded.data.totalPlayTime);

		// The JSON constructor of GameData is checked too, on the same data serialized with
		// Newtonsoft.Json.
		GameData fromJson = new GameData(JsonConvert.SerializeObject(game.dataManager.data));
		Assert.Equal(42, (int)fromJson.player.gold);
	}

	[Fact]
	public void ResettingProgressionKeepsTheTricksterFlag()
	{
		// The flag is stored through ObscuredPrefs first. After the reset, the new player must
		// still carry it, despite having a new id and no gold or armory.
		ObscuredPrefs.SetBool("trickster", true);
		player.gold = 500;
		string oldId = player.id;
		game.dataManager.data.characterArmory["IronHelmet"] = 1;

		game.debugTools.ResetProgression();
		Assert.Equal(0, (int)player.gold);
		Assert.True(player.trickster);
		Assert.NotEqual(oldId, player.id);
		Assert.Empty(game.dataManager.data.characterArmory);
	}

	[Fact]
	public void CheatGoldAddsAThousandAndShowsIt()
	{
		// From the starting 0 gold, one cheat gives exactly 1000, and the gold label updates in
		// the same call.
		game.debugTools.CheatGold();
		Assert.Equal(1000, (int)player.gold);
		Assert.Contains("GoldText: 1000", Log());
	}

	[Fact]
	public void AChangedDecoyMarksThePlayerTricksterForGood()
	{
		// What a memory editor does: it changes the plain copy of the gold.
		FieldInfo goldField = typeof(PlayerData).GetField("gold");
		// For a value-type field, GetValue hands out a boxed copy. The private decoy is edited
		// inside that box, and the box is written back with SetValue so the player holds the
		// change.
		object gold = goldField.GetValue(player);
		gold.GetType().GetField("decoy", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gold, 99999);
		goldField.SetValue(player, gold);

		// Order matters here. The flag stays false until gold is read. Reading returns 0 rather
		// than the decoy's 99999 and sets the flag, and a fresh DataManager shows that the flag
		// was saved as well.
		Assert.False(player.trickster);
		Assert.Equal(0, (int)player.gold);
		Assert.True(player.trickster);
		Assert.True(new DataManager().data.player.trickster);
	}

	[Fact]
	public void AHardHitHurtsTheLimbAndSoundsItsMaterial()
	{
		game.armory.EquipItem(game.armory.helmets[0]);
		// Equipping logs output of its own, which is dropped here so each hit's asserts see only
		// that hit.
		Log();

		// A force of 8 on the hand does no damage, yet it still plays BodyImpact0. A force of 20
		// takes 50 of the arm's 100 hitpoints, leaves a bruise value of 0.5, plays BodyImpact2 and
		// spawns rock and dust effects at (1, 2, 3).
		Hit(character.playerLeftHand, 8f);
		Assert.Equal(100f, character.bpLeftArm.currentHitpoints);
		Assert.Contains("EffectsSource plays BodyImpact0 once", Log());

		Hit(character.playerLeftHand, 20f);
		Assert.Equal(50f, character.bpLeftArm.currentHitpoints);
		Assert.Equal(0.5f, character.bpLeftArm.limbMat.GetFloat("_BruiseValue"));
		string log = Log();
		Assert.Contains("EffectsSource plays BodyImpact2 once", log);
		Assert.Contains("LargeRockPieces plays at (1.0, 2.0, 3.0)", log);
		Assert.Contains("DustPuff plays at (1.0, 2.0, 3.0)", log);

		// The same force on the helmeted head takes 125 of its 140 hitpoints, two and a half times
		// the arm's 50. The helmet's Metal material picks the MetalImpact sound.
		Hit(character.playerHead, 20f);
		Assert.Equal(15f, character.bpHead.currentHitpoints);
		Assert.Contains("EffectsSource plays MetalImpact2 once", Log());
	}

	[Fact]
	public void ALostLimbDetachesAndALostTorsoExplodesTheBodyAndKills()
	{
		// A hit of 60 on the foot destroys the left leg. Its joint's breakForce drops to 0, and
		// muscle power falls to 75, but the character lives.
		Hit(character.playerLeftFoot, 60f);
		Joint leg = character.bpLeftLeg.limbAttachment;
		Assert.Equal(0f, leg.breakForce);
		// The expression must be false, which needs each sub-part both disabled and on layer 0.
		Assert.All(leg.GetComponentsInChildren<BodySubPart>(), part => Assert.False(part.enabled || part.gameObject.layer != 0));
		Assert.Equal(75f, character.currentMusclePower);
		string log = Log();
		Assert.Contains("EffectsLayerSource plays LooseLimb0", log);
		Assert.Contains("BloodSplat plays", log);
		Assert.False(character.isDead);

		// Destroying the torso kills outright: muscle power goes to 0, isDead is set, and the
		// remaining limbs are cut loose with breakForce 0.
		character.bpTorso.TakeDamage(1000f);
		Assert.Equal(0f, character.currentMusclePower);
		Assert.True(character.isDead);
		Assert.Equal(0f, character.bpHead.limbAttachment.breakForce);
		Assert.Equal(0f, character.bpRightArm.limbAttachment.breakForce);
		Assert.Contains("EffectsSource plays Death once", Log());
	}

	[Fact]
	public void ACoinGivesOneGoldOnce()
	{
		GameObject coin = new GameObject("Coin");
		coin.transform.position = new Vector3(4, 5, 6);
		coin.AddComponent<Coin>();
		Log();

		// The trigger argument is a Collider added to the pelvis. The coin pays one gold, is
		// deactivated, and shows the gold label's wobble and a spark at its own position.
		coin.SendMessage("OnTriggerEnter", character.playerPelvis.gameObject.AddComponent<Collider>());
		Assert.Equal(1, (int)player.gold);
		Assert.False(coin.activeSelf);
		string log = Log();
		Assert.Contains("GoldText: 1", log);
		Assert.Contains("GoldText animates Wobble", log);
		Assert.Contains("GoldSpark plays at (4.0, 5.0, 6.0)", log);
		Assert.Contains("EffectsSource plays CollectCoin0 once", log);
	}

	[Fact]
	public void TheCountdownShowsThreeTwoOneThenANewRoundBegins()
	{
		// Hurting the head, cutting the spin force and setting isDead give the reset at the
		// countdown's end something to undo.
		character.bpHead.TakeDamage(30f);
		character.ReduceSpinForce(1f);
		character.isDead = true;

		// Frames run until the countdown hides its text. The bound of 1000 makes a countdown that
		// never ends fail the asserts instead of hanging the test.
		for (int frame = 0; frame < 1000 && game.countdownTimer.countdownText.enabled; frame++)
			Engine.Frame(Program.FrameStep);
		string log = Log();
		// Multiline makes ^ and $ match at each log line, so the countdown lines are captured in
		// order: exactly 3, 2, 1, with one TimerTick per number.
		Assert.Equal(new[] { "3", "2", "1" }, Regex.Matches(log, "^Countdown: (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value));
		Assert.Equal(3, Regex.Matches(log, "plays TimerTick").Count);
		Assert.Equal(100f, character.bpHead.currentHitpoints);
		Assert.Equal(100f, character.currentMusclePower);
		Assert.False(character.isDead);
	}

	[Fact]
	public void AudioPlaysByGroupSingleAndMusicMutesAndToggles()
	{
		AudioManager audio = game.audioManager;
		Log();
		audio.PlayAudio("CollectCoin");
		audio.PlaySingle("Death");
		audio.PlayMusic("MountainAmbientLoop");
		game.gameLogic.ResetGame(true);
		audio.MuteVoice(true);
		audio.MuteVoice(false);
		// The whole log is compared, so order and count both matter. Each play call gives one
		// line, PlayMusic gives an ambient snapshot over 0.8s, ResetGame(true) gives a music
		// snapshot, and muting the voice gives a mute snapshot plus a VoiceSource stop, which the
		// default snapshot then undoes.
		Assert.Equal("EffectsSource plays CollectCoin0 once\nEffectsSource plays Death once\nMixer snapshot SnapshotAmbient over 0.8s\n"
			+ "Mixer snapshot SnapshotMusic over 0.1s\nMixer snapshot SnapshotMute over 0.1s\nVoiceSource stops\nMixer snapshot SnapshotDefault over 0.1s\n", Log());

		// ToggleSound, sent as a message, silences the effects: neither play call logs anything,
		// and EffectsSource's volume is 0. A second toggle brings playback back.
		audio.gameObject.SendMessage("ToggleSound", null);
		audio.PlayAudio("CollectCoin");
		audio.PlaySingle("Death");
		Assert.Equal(string.Empty, Log());
		Assert.Equal(0f, audio.transform.FindChild("EffectsSource").GetComponent<AudioSource>().volume);
		audio.gameObject.SendMessage("ToggleSound", null);
		audio.PlayAudio("CollectCoin");
		Assert.Equal("EffectsSource plays CollectCoin0 once\n", Log());

		audio.gameObject.SendMessage("ToggleMusic", null);
		Assert.False(audio.musicEnabled);
		Assert.Equal(0f, audio.transform.FindChild("MusicSource").GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void TheLeaderboardShowsItsScoresBestFirst()
	{
		string board = Path.Combine(dataPath, "leaderboard.json");
		// The entries are written out of order. The text must list them by score, highest first,
		// each as the score, "m" and three spaces before the name, with 12.5 kept and whole scores
		// shown without decimals.
		File.WriteAllText(board, "{\"data\":[{\"name\":\"B\",\"score\":5},{\"name\":\"P1\",\"score\":12.5},{\"name\":\"C\",\"score\":30}]}");
		game.leaderboards.Load();
		Assert.Contains("LeaderboardText: Loading...", Log());
		Assert.Equal("30m   C\n12.5m   P1\n5m   B\n", game.uiHandler.leaderboardText.text);

		// A file that is not JSON must end in "No leaderboard" instead of an exception.
		File.WriteAllText(board, "not a board");
		game.leaderboards.Load();
		Assert.Equal("No leaderboard", game.uiHandler.leaderboardText.text);
	}

	[Fact]
	public void TheMetricsHubHandsEachProviderItsEventsOnceUntilStopped()
	{
		CountingProvider provider = new CountingProvider();
		// Registering the same provider twice must initialize it only once, and each event and
		// user info must reach it once. The log line comes from a logging provider already
		// registered beside it.
		Service.RegisterProviderAndInit(provider);
		Service.RegisterProviderAndInit(provider);
		Service.LogEvent("Jump", new Dictionary<string, string> { { "height", "2" } });
		Service.LogUserInfo("u1", 30, "f");
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { provider.started, provider.events, provider.users, provider.stopped });
		Assert.Contains("Metrics event Jump: height=2", Log());

		// After DeInitialize(provider), this provider is stopped once and counts no more events.
		// DeInitialize() with no argument then stops the logging provider, after which an event
		// logs nothing.
		Service.DeInitialize(provider);
		Service.LogEvent("Jump", new Dictionary<string, string>());
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { provider.started, provider.events, provider.users, provider.stopped });

		Log();
		Service.DeInitialize();
		Service.LogEvent("Jump", new Dictionary<string, string>());
		Assert.Equal("Metrics: logging provider stopped\n", Log());
	}

	[Fact]
	public void TheDiskStorePutsAndGetsAndReportsAMissingFile()
	{
		DiskStore store = new DiskStore();
		MetaData meta = new MetaData("store-test", new GameData(new PlayerData("p1", "Pat", 2f, 7)), 0, DateTime.Now);
		// status starts at ERROR, so the OK assert proves that Put's callback ran. Put also marks
		// the ref meta as on disk.
		ResponseStatus status = ResponseStatus.ERROR;
		store.Put(ref meta, result => status = result);
		Assert.Equal(ResponseStatus.OK, status);
		Assert.True(meta.onDisk);

		MetaData read = new MetaData("store-test", null, 0, DateTime.Now);
		store.Get<GameData>(read, (result, response) => status = response);
		Assert.Equal(ResponseStatus.OK, status);
		Assert.Equal("Pat", ((GameData)read.data).player.name);
		Assert.Equal(7, (int)((GameData)read.data).player.gold);

		// A key that was never put answers ERROR through the callback, leaves data null and keeps
		// a message for GetLastError.
		MetaData missing = new MetaData("missing", null, 0, DateTime.Now);
		store.Get<GameData>(missing, (result, response) => status = response);
		Assert.Equal(ResponseStatus.ERROR, status);
		Assert.StartsWith("Data not on disk", store.GetLastError());
		Assert.Null(missing.data);
	}

	[Fact]
	public void KeyCCombinesTheTexturesOverlayByOverlay()
	{
		TextureTester tester = new GameObject("TextureTester").AddComponent<TextureTester>();
		// Pixel 0 is white, then red from the head and blue from the legs, both opaque. It ends
		// blue, so the legs overlay after the head. Pixel 1 is white under green at alpha 0.5 from
		// the arms, which gives (0.5, 1, 0.5), with alpha staying 1.
		tester.baseDiffuse = Pixels(new Color(1, 1, 1, 1), new Color(1, 1, 1, 1));
		tester.headDiffuse = Pixels(new Color(1, 0, 0, 1), new Color(0, 0, 0, 0));
		tester.armsDiffuse = Pixels(new Color(0, 0, 0, 0), new Color(0, 1, 0, 0.5f));
		tester.legsDiffuse = Pixels(new Color(0, 0, 1, 1), new Color(0, 0, 0, 0));
		// Without C pressed, a frame makes no texture.
		Engine.Frame(Program.FrameStep);
		Assert.Null(tester.combinedTexture);

		// The key goes down before the frame so GetKeyDown sees it during the frame. It is
		// released afterwards, since SetKey counts a press only when the key was not already held.
		Input.SetKey(KeyCode.C, true);
		Engine.Frame(Program.FrameStep);
		Input.SetKey(KeyCode.C, false);
		Assert.Equal(new[] { new Color(0, 0, 1, 1), new Color(0.5f, 1, 0.5f, 1) }, tester.combinedTexture.GetPixels());
	}

	[Fact]
	public void BillboardFacesTheCameraRotatorTurnsAndArrowKeysAddTorque()
	{
		// With the camera along +z, the sign's forward must be (0, 0, 1). Three half-second frames
		// turn the rotator 7.5 degrees, which is 5 per second. Each arrow key, held for one frame,
		// adds 5000 torque on its own axis, and the keyless frame adds none.
		Camera.main.transform.position = new Vector3(0, 0, 10);
		GameObject billboard = new GameObject("Sign");
		billboard.AddComponent<Billboard>();
		GameObject rotator = new GameObject("Rotator");
		rotator.AddComponent<CodeStage.AntiCheat.Examples.ActRotatorExample>();
		character.playerPelvis.gameObject.AddComponent<TorqueTest>();

		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Frame(0.5f);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Frame(0.5f);
		Input.SetKey(KeyCode.UpArrow, false);
		Engine.Frame(0.5f);
		Assert.Equal(new Vector3(0, 0, 1), billboard.transform.forward);
		Assert.Equal(7.5f, rotator.transform.eulerAngles.y);
		Assert.Equal(new Vector3(5000, 5000, 0), character.playerPelvis.addedTorque);
	}

	[Fact]
	public void MonoSingletonFindsOrMakesItsOneObject()
	{
		// A singleton already in the scene is found, and destroying a second copy leaves it as the
		// instance. After Engine.Clear, the instance is an object named PlacedSingleton. One made
		// on first access is named after its type and must outlive Engine.Clear.
		PlacedSingleton placed = new GameObject("Placed").AddComponent<PlacedSingleton>();
		Assert.Same(placed, PlacedSingleton.Instance);
		UnityEngine.Object.Destroy(new GameObject("Duplicate").AddComponent<PlacedSingleton>());
		Assert.Same(placed, PlacedSingleton.Instance);
		Engine.Clear();
		Assert.Equal("PlacedSingleton", PlacedSingleton.Instance.name);

		MadeSingleton made = MadeSingleton.Instance;
		Assert.Equal("MadeSingleton", made.name);
		Engine.Clear();
		Assert.Same(made, MadeSingleton.Instance);
	}

	/// <summary>
	/// Builds a one-row texture with one pixel per color, in order.
	/// </summary>
	private static Texture2D Pixels(params Color[] colors)
	{
		Texture2D texture = new Texture2D(colors.Length, 1);
		texture.SetPixels(colors);
		return texture;
	}

	public class PlacedSingleton : Analytics.MonoSingleton<PlacedSingleton>
	{
	}

	public class MadeSingleton : Analytics.MonoSingleton<MadeSingleton>
	{
	}

	/// <summary>
	/// Counts each call that the metrics service makes on it.
	/// </summary>
	private class CountingProvider : IMetricsProvider
	{
		public int started, stopped, events, users;

		public void Initialize() { started++; }
		public void DeInitialize() { stopped++; }
		public void LogEvent(MetricsEventArgs e) { events++; }
		public void LogUserInfo(UserInfoEventArgs e) { users++; }
	}
}
