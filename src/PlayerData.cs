/*
 * Holds one player's id, name, score, gold and trickster flag, with the numeric and flag fields in
 * ObscuredTypes wrappers. Constructors build a player with a new GUID, from given values, as a
 * copy, or from BSON or JSON via DataObject, whose result is then copied field by field.
 * GetObjectData casts each wrapper to its plain type, and the SerializationInfo constructor reads
 * those same keys and types back, so both sides must stay matched.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;
using Harpoon;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class PlayerData : ISerializable {
	
	public String id = String.Empty;
	public String name = String.Empty;
	
	public ObscuredFloat score = 0.0f;
	public ObscuredInt gold = 0;
	public ObscuredBool trickster = false;
	
	public PlayerData() {
		id = Guid.NewGuid().ToString();
		name = String.Empty;
		score = 0.0f;
		gold = 0;
	}
	
	/// <summary>
	/// A null or empty id gets a fresh GUID, and a null or empty name becomes String.Empty.
	/// </summary>
	public PlayerData(string playerId, string name, float score = 0f, int gold = 0, bool trickster = false) {
		if (String.IsNullOrEmpty(playerId)) {
			playerId = Guid.NewGuid().ToString();
		}
		
		if (String.IsNullOrEmpty(name)) {
			name = String.Empty;
		}
		
		id = playerId;
		this.name = name;
		this.score = score;
		this.gold = gold;
		this.trickster = trickster;
	}
	
	/// <summary>
	/// Unlike the constructor above, this keeps id and name exactly as passed, even when null.
	/// </summary>
	public PlayerData(string playerId, string name) {
		id = playerId;
		this.name = name;
		score = 0.0f;
		gold = 0;
		trickster = false;
	}
	
	public PlayerData(PlayerData data) {
		id = data.id;
		name = data.name;
		score = data.score;
		gold = data.gold;
		trickster = data.trickster;
	}
	
	// Deserialize data object
	public PlayerData(SerializationInfo info, StreamingContext context) {
		score = (float)info.GetValue("score", typeof(float));
		gold = (int)info.GetValue("gold", typeof(int));
		id = (string)info.GetValue("id", typeof(string));
		name = (string)info.GetValue("name", typeof(string));
		trickster = (bool)info.GetValue("trickster", typeof(bool));
	}
	
	// Construct data object from formatted data objects
	public PlayerData(byte[] BsonData) : this(DataObject.FromBSON<PlayerData>(BsonData)) {}
	public PlayerData(String JsonData) : this(DataObject.FromJSON<PlayerData>(JsonData)) {}
	
	// Serialize data object manually
	public void GetObjectData(SerializationInfo info, StreamingContext context) {
		info.AddValue("id", id);
		info.AddValue("name", name);
		info.AddValue("gold", (int)gold);
		info.AddValue("score", (float)score);
		info.AddValue("trickster", (bool)trickster);
	}
}
