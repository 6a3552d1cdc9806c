using System;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The host's part, which Unity plays in the game: lays out the objects that the game's scene
/// holds, lets GameMaster start and runs frames until the countdown has ended.
/// Usage: dotnet run --project example [data folder]
/// </summary>
public static class Program
{
	public const float FrameStep = 0.02f;

	public static void Main(string[] args)
	{
		if (args.Length > 0)
			Application.persistentDataPath = args[0];
		bool saved = File.Exists(Path.Combine(Application.persistentDataPath, "saveGameData"));
		Debug.Log(saved ? "Loading the save in " + Application.persistentDataPath : "No save in " + Application.persistentDataPath + ": a new player");

		GameMaster gameMaster = BuildScene();
		Engine.Frame(FrameStep);
		PlayerData player = gameMaster.dataManager.data.player;
		Debug.Log("Player " + player.id + ": " + (int)player.gold + " gold");
		foreach (ItemSlot slot in gameMaster.character.equipment.equipment)
			Debug.Log(slot.itemSlotType + ": " + (slot.equippedItem != null ? slot.equippedItem.name : "empty"));

		while (gameMaster.countdownTimer.countdownText.enabled)
			Engine.Frame(FrameStep);
		Debug.Log("New round: muscle power " + gameMaster.character.currentMusclePower + ", head " + gameMaster.character.bpHead.currentHitpoints + " HP");
	}

	/// <summary>
	/// Builds the game's scene anew, as loading it does, and returns its GameMaster, which starts
	/// on the next frame.
	/// </summary>
	public static GameMaster BuildScene()
	{
		Engine.Clear();

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.AddComponent<Camera>();

		GameObject master = new GameObject("GameMaster");
		GameMaster gameMaster = master.AddComponent<GameMaster>();
		gameMaster.character = BuildCharacter();
		gameMaster.audioManager = BuildAudio();
		gameMaster.armory = BuildArmory(master);
		gameMaster.debugTools = master.AddComponent<DebugTools>();
		gameMaster.leaderboards = master.AddComponent<Leaderboards>();
		gameMaster.gameLogic = master.AddComponent<GameLogic>();

		UIHandler uiHandler = gameMaster.uiHandler = master.AddComponent<UIHandler>();
		uiHandler.goldText = Child(master, "GoldText").AddComponent<Text>();
		uiHandler.goldAnimator = uiHandler.goldText.gameObject.AddComponent<Animator>();
		uiHandler.leaderboardText = Child(master, "LeaderboardText").AddComponent<Text>();

		EffectManager effectManager = gameMaster.effectManager = master.AddComponent<EffectManager>();
		effectManager.goldSpark = Child(master, "GoldSpark").AddComponent<ParticleSystem>();
		effectManager.bloodSplat = Child(master, "BloodSplat").AddComponent<ParticleSystem>();
		effectManager.largeRockPieces = Child(master, "LargeRockPieces").AddComponent<ParticleSystem>();
		effectManager.smallRockPieces = Child(master, "SmallRockPieces").AddComponent<ParticleSystem>();
		effectManager.dustPuff = Child(master, "DustPuff").AddComponent<ParticleSystem>();

		GameObject countdownObject = new GameObject("Countdown");
		countdownObject.AddComponent<Animator>();
		gameMaster.countdownTimer = countdownObject.AddComponent<CountdownTimer>();
		gameMaster.countdownTimer.countdownText = countdownObject.AddComponent<Text>();
		gameMaster.countdownTimer.countdownText.enabled = false;
		return gameMaster;
	}

	private static Character BuildCharacter()
	{
		GameObject root = new GameObject("Ragdoll");
		root.tag = "Player";
		Character character = root.AddComponent<Character>();
		character.characterName = "Ragdoll";
		character.baseTexture = Blank(new Color(1, 1, 1, 1));
		character.equipment = new Equipment { equipment = Array.ConvertAll((ItemSlotType[])Enum.GetValues(typeof(ItemSlotType)), type => new ItemSlot { itemSlotType = type }) };

		character.bpHead = Part(root, BodyParts.Head);
		character.bpTorso = Part(root, BodyParts.Torso);
		character.bpLeftArm = Part(root, BodyParts.LeftArm);
		character.bpRightArm = Part(root, BodyParts.RightArm);
		character.bpLeftLeg = Part(root, BodyParts.LeftLeg);
		character.bpRightLeg = Part(root, BodyParts.RightLeg);

		GameObject com = Child(root, "COM");
		character.playerPelvis = Bone(com, "Bone_Pelvis", character.bpTorso);
		character.playerTorsoLower = Bone(character.playerPelvis.gameObject, "Bone_LowerTorso", character.bpTorso);
		character.playerTorsoMiddle = Bone(character.playerTorsoLower.gameObject, "Bone_UpperTorso", character.bpTorso);
		character.playerHead = Limb(character.playerTorsoMiddle, character.bpHead, "Bone_Head");
		Child(character.playerHead.gameObject, "Hair").AddComponent<MeshRenderer>();
		character.playerLeftHand = Limb(character.playerTorsoMiddle, character.bpLeftArm, "Bone_LeftUpperArm", "Bone_LeftLowerArm", "Bone_LeftHand");
		character.playerRightHand = Limb(character.playerTorsoMiddle, character.bpRightArm, "Bone_RightUpperArm", "Bone_RightLowerArm", "Bone_RightHand");
		character.playerLeftFoot = Limb(character.playerPelvis, character.bpLeftLeg, "Bone_LeftUpperLeg", "Bone_LeftLowerLeg", "Bone_LeftFoot");
		character.playerRightFoot = Limb(character.playerPelvis, character.bpRightLeg, "Bone_RightUpperLeg", "Bone_RightLowerLeg", "Bone_RightFoot");
		return character;
	}

	private static BodyPart Part(GameObject root, BodyParts type)
	{
		GameObject part = Child(root, type.ToString());
		part.AddComponent<SkinnedMeshRenderer>();
		BodyPart bodyPart = part.AddComponent<BodyPart>();
		bodyPart.bodyPart = type;
		return bodyPart;
	}

	/// <summary>
	/// A chain of bones of one body part; its first bone hangs from the parent by the part's
	/// joint. Returns the last bone.
	/// </summary>
	private static Rigidbody Limb(Rigidbody parent, BodyPart part, params string[] boneNames)
	{
		Rigidbody bone = parent;
		foreach (string boneName in boneNames)
			bone = Bone(bone.gameObject, boneName, part);
		part.limbAttachment = parent.transform.FindChild(boneNames[0]).gameObject.AddComponent<Joint>();
		part.limbAttachment.connectedBody = parent;
		return bone;
	}

	private static Rigidbody Bone(GameObject parent, string name, BodyPart part)
	{
		GameObject bone = Child(parent, name);
		bone.layer = 8;
		Rigidbody body = bone.AddComponent<Rigidbody>();
		bone.AddComponent<BodySubPart>().parentPart = part;
		return body;
	}

	private static Armory BuildArmory(GameObject master)
	{
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Armory armory = master.AddComponent<Armory>();
		armory.helmets = Prefab<Armor>(prefabs, "IronHelmet", ItemSlotType.Helmet, ItemMaterial.Metal, 100, 40f, 10f, 2f, 0f);
		armory.gloves = Prefab<Armor>(prefabs, "LeatherGloves", ItemSlotType.Gloves, ItemMaterial.Leather, 50, 20f, 5f, 0.5f, 0f);
		armory.armors = Prefab<Armor>(prefabs, "IronArmor", ItemSlotType.Armor, ItemMaterial.Metal, 150, 60f, 15f, 6f, 0f);
		armory.rings = Prefab<Item>(prefabs, "PowerRing", ItemSlotType.Ring, ItemMaterial.Metal, 75, 0f, 0f, 0f, 10f);
		armory.boots = Prefab<Armor>(prefabs, "LeatherBoots", ItemSlotType.Boots, ItemMaterial.Leather, 50, 20f, 5f, 1f, 0f);
		armory.weapons = Prefab<Weapon>(prefabs, "WoodenClub", ItemSlotType.Weapon, ItemMaterial.Wood, 80, 10f, 5f, 3f, 5f);
		armory.offhands = Prefab<Item>(prefabs, "WoodenShield", ItemSlotType.Offhand, ItemMaterial.Wood, 60, 30f, 10f, 3f, 0f);
		return armory;
	}

	private static GameObject[] Prefab<T>(GameObject prefabs, string name, ItemSlotType slot, ItemMaterial material, int cost, float hitPoints, float impactResistance, float mass, float musclePower) where T : Item
	{
		GameObject prefab = Child(prefabs, name);
		T item = prefab.AddComponent<T>();
		item.itemSlotType = slot;
		item.itemMaterial = material;
		item.unlockCost = cost;
		item.hitPointsModifier = hitPoints;
		item.impactResistanceModifier = impactResistance;
		item.massModifier = mass;
		item.musclePowerModifier = musclePower;
		item.textureOverlay = Blank(new Color(0, 0, 0, 0));
		return new GameObject[] { prefab };
	}

	private static AudioManager BuildAudio()
	{
		GameObject audioObject = new GameObject("AudioManager");
		foreach (string source in new string[] { "EffectsSource", "EffectsLayerSource", "MusicSource", "AmbientSource", "VoiceSource" })
			Child(audioObject, source).AddComponent<AudioSource>();

		AudioManager audioManager = audioObject.AddComponent<AudioManager>();
		audioManager.audioGroups = new AudioGroup[] { Group("LooseLimb", 1), Group("VoicePain", 3), Group("CollectCoin", 1), Group("BodyImpact", 3), Group("MetalImpact", 3), Group("LightWoodImpact", 3) };
		audioManager.singleClips = Clips("Death", "TimerTick");
		audioManager.musicClips = Clips("MusicLoop", "MountainAmbientLoop");
		audioManager.backgroundMixer = new AudioMixer("SnapshotMusic", "SnapshotAmbient");
		audioManager.voiceMixer = new AudioMixer("SnapshotDefault", "SnapshotMute");
		return audioManager;
	}

	/// <summary>
	/// An audio group of the given number of sub-groups, each with one clip named after the group
	/// and its index.
	/// </summary>
	private static AudioGroup Group(string name, int subGroups)
	{
		AudioSubGroup[] audioSubGroups = new AudioSubGroup[subGroups];
		for (int i = 0; i < subGroups; i++)
			audioSubGroups[i] = new AudioSubGroup { audioClips = Clips(name + i) };
		return new AudioGroup { audioGroupName = name, audioSubGroups = audioSubGroups };
	}

	private static AudioClip[] Clips(params string[] names)
	{
		return Array.ConvertAll(names, clipName => new AudioClip { name = clipName });
	}

	/// <summary>
	/// A blank placeholder texture of one colour.
	/// </summary>
	private static Texture2D Blank(Color color)
	{
		Texture2D texture = new Texture2D(8, 8);
		texture.SetPixels(Array.ConvertAll(new Color[64], pixel => color));
		return texture;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}
}
