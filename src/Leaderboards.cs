/*
 * Holds leaderboard entries and writes them into the UI's leaderboard text; Load shows a loading
 * message and asks GPGSManager to fetch the board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardItem : Harpoon.DataObject
{
    public string name;
    public float score;
}

public class Leaderboard : Harpoon.DataObject
{
	public List<LeaderboardItem> data;
}

public class Leaderboards : MonoBehaviour
{
    public List<LeaderboardItem> leaderboards;
    public System.DateTime lastUpdated = System.DateTime.MinValue;

    public void Initialize()
    {
        leaderboards = new List<LeaderboardItem>();
    }

	public void Load()
	{
		GameMaster.instance.uiHandler.leaderboardText.text = "Loading...";
		GPGSManager.LoadLeaderboard();
	}

	public void UpdateLeaderboardUI(string text = null)
	{
		// With no text, each entry is appended after the existing text on its own line, such as
		// "12.5m   name".
		if (string.IsNullOrEmpty(text))
		{
			foreach (var item in leaderboards)
			{
				GameMaster.instance.uiHandler.leaderboardText.text += item.score + "m   " + item.name + "\n";
			}
		}
		else
		{
			GameMaster.instance.uiHandler.leaderboardText.text = text;
		}
	}
}
