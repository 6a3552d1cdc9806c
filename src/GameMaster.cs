using UnityEngine;
using Harpoon.Metrics;
using Analytics;

/// <summary>
/// Starts the game: creates the data manager, starts the metrics, initializes the scene's
/// components, loads the save and then begins the countdown.
/// </summary>
public class GameMaster : MonoBehaviour
{
	public static GameMaster instance;

	public UIHandler uiHandler;
	public DataManager dataManager;
	public GameLogic gameLogic;

	public Armory armory;
	public AudioManager audioManager;
	public DebugTools debugTools;
	public Leaderboards leaderboards;
	public Character character;
	public EffectManager effectManager;
	public CountdownTimer countdownTimer;

	void Start()
	{
		instance = this;
		dataManager = new DataManager();

		Service.Initialize();
		Service.RegisterProviderAndInit(MetricsLogger.Instance);

		audioManager.Initialize();
		effectManager.Initialize();
		character.Initialize();
		debugTools.Initialize();
		leaderboards.Initialize();
		armory.Initialize();

		dataManager.Load(OnGameLoaded);
	}

	void OnGameLoaded()
	{
		armory.LoadEquipment();
		uiHandler.UpdateGold();
		countdownTimer.StartCountdown();
	}
}
