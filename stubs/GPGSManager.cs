// Stand-in for the Google Play Games sign-in and leaderboard service, which can't be had here.
// Nobody is signed in, and the leaderboard it holds is a Leaderboard kept as JSON in
// leaderboard.json under Application.persistentDataPath.
using System;
using System.IO;
using UnityEngine;

public static class GPGSManager
{
	public static string UserId
	{
		get { return string.Empty; }
	}

	public static string UserName
	{
		get { return string.Empty; }
	}

	/// <summary>
	/// Puts the held board, best score first, into the game's Leaderboards and shows it; shows a
	/// short message when there is no board or it doesn't read.
	/// </summary>
	public static void LoadLeaderboard()
	{
		Leaderboards leaderboards = GameMaster.instance.leaderboards;
		Leaderboard board = null;
		try
		{
			board = Harpoon.DataObject.FromJSON<Leaderboard>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "leaderboard.json")));
		}
		catch (Exception)
		{
		}

		if (board == null || board.data == null)
		{
			leaderboards.UpdateLeaderboardUI("No leaderboard");
			return;
		}

		board.data.Sort((a, b) => b.score.CompareTo(a.score));
		leaderboards.leaderboards = board.data;
		GameMaster.instance.uiHandler.leaderboardText.text = string.Empty;
		leaderboards.UpdateLeaderboardUI();
	}
}
