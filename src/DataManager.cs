using Harpoon;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Manages all game data such as player information and character inventories.
/// </summary>
public class DataManager {
    public GameData data;

    private bool m_initialized = false;
    public bool initialized { get { return m_initialized; } }

    private bool m_isSaving = false;
    public bool isSaving { get { return m_isSaving; } }

    private double m_lastSaveTime = 0;
    private double m_lastConnectionCheckTime = 0;

    public DataManager() {
        // These keys are set before the game data is created and before anything is read from
        // ObscuredPrefs.
        ObscuredInt.SetNewCryptoKey(315);
        ObscuredFloat.SetNewCryptoKey(183203);
        ObscuredBool.SetNewCryptoKey(41);
        ObscuredCheatingDetector.StartDetection(OnCheatingDetected);

        data = new GameData(new PlayerData(GPGSManager.UserId, GPGSManager.UserName, trickster: ObscuredPrefs.GetBool("trickster")));

        m_initialized = true;
     
    }

    void OnCheatingDetected() {
        if (Debug.isDebugBuild)
            Debug.Log("Gotcha!");

        // The flag goes into ObscuredPrefs as well, so it outlives a reset: the constructor and
        // ClearPlayerData both read it back.
        data.player.trickster = true;
        ObscuredPrefs.SetBool("trickster", true);

    }


    /// <summary>
    /// Loads the game data through the data service.
    /// </summary>
    public void Load(Action callback = null) {
        if (initialized) {
            // The lambda's data is the loaded object, not this field; null means no save was
            // found.
            DataService.Get<GameData>("saveGameData", "saveGame", true, data => LoadCallback(data, callback));
        } else
            throw new OperationCanceledException("DataManager is not initialized!");
    }

    /// <summary>
    /// Clear all player data to a newly initialized state.
    /// </summary>
    public void ClearPlayerData() {
        // The trickster flag is re-read from prefs so a reset never clears it.
        data.player = new PlayerData(GPGSManager.UserId, GPGSManager.UserName, trickster: ObscuredPrefs.GetBool("trickster"));
        data.characterArmory = new Dictionary<string, int>();
        data.characterEquipment = new Dictionary<string, List<string>>();
        data.totalPlayTime = 0;
        GameMaster.instance.gameLogic.bestTravelDistance = 0;
        GameMaster.instance.dataManager.data.player.gold = 0;
        // Restarts the play-time clock so time from before the reset is not added to the zeroed
        // total.
        m_lastSaveTime = Util.CurrentMillis;
        Save();
    }

    /// <summary>
    /// Callback used by the data service to apply the loaded game data, or reset it when none was found.
    /// </summary>
    public void LoadCallback(GameData loadedData, Action callback = null) {
        if (loadedData != null) {
            data = loadedData;
        } else
            ClearPlayerData();

        // Callback so the application knows what to do next
        if (callback != null)
            callback();
    }


    /// <summary>
    /// Saves the game data through the data service.
    /// </summary>
    public void Save() {
        if (initialized) {
            // Stays true until the data service runs the completion callback.
            m_isSaving = true;
            double currentTime = Util.CurrentMillis;
            // Adds only the time since the previous save. Example: last save at 10000, now 70000,
            // so 60000 is added.
            data.totalPlayTime += currentTime - m_lastSaveTime;
            m_lastSaveTime = currentTime;
            DataService.Save("saveGameData", data, () => {
                m_isSaving = false;
            }, data.totalPlayTime, "saveGame");
        } else
            throw new OperationCanceledException("DataManager is not initialized!");
    }
}
