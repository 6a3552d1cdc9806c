/*
 * Holds the saved game state: a player record, equipment ID lists keyed by character code, a
 * string-to-int armory map and the accumulated play time. It can be built empty, from given parts,
 * or by copying another instance. BSON and JSON input is first deserialized into a temporary
 * instance, then passed through the copying constructor.
 */
using Harpoon;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object that contains player data and collection storage containers.
/// </summary>
public class GameData : DataObject {
    public PlayerData player;
    public Dictionary<string, List<string>> characterEquipment; // Character Code, List<Equip IDs>
    public Dictionary<string, int> characterArmory;
    public double totalPlayTime;
    

    // ==========================================================================================================
    // constructors and serialization
    // ==========================================================================================================

    public GameData() {
        player = new PlayerData();
        characterEquipment = new Dictionary<string, List<string>>();
        characterArmory = new Dictionary<string, int>();
        totalPlayTime = 0;
    }


    /// <summary>
    /// Null equipment or armory arguments become new empty dictionaries, but the player is stored
    /// as given, even when null.
    /// </summary>
    public GameData(PlayerData data, Dictionary<string, List<string>> equipment = null, Dictionary<string, int> armory = null, double playTime = 0) {
        player = data;
        characterEquipment = equipment != null ? equipment : new Dictionary<string, List<string>>();
        characterArmory = armory != null ? armory : new Dictionary<string, int>();
        totalPlayTime = playTime;
    }


    /// <summary>
    /// Shares the source's player and dictionaries by reference instead of cloning them. Only null
    /// dictionaries are replaced with empty ones, so deserialized data lacking those fields still
    /// yields usable collections.
    /// </summary>
    public GameData(GameData data) {
        player = data.player;
        characterEquipment = data.characterEquipment != null ? data.characterEquipment : new Dictionary<string, List<string>>();
        characterArmory = data.characterArmory != null ? data.characterArmory : new Dictionary<string, int>();
        totalPlayTime = data.totalPlayTime;
    }

    public GameData(byte[] BsonData) : this(FromBSON<GameData>(BsonData)) { }

    public GameData(string JsonData) : this(FromJSON<GameData>(JsonData)) { }


    // ==========================================================================================================
    // accessors and mutators
    // ==========================================================================================================
    public override double timePlayed() {
        // Returns the stored total as is, with no elapsed-time calculation.
        return totalPlayTime;
    }
}
