using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: its own data folder, the example's scene started by GameMaster, the log captured.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string dataPath = Directory.CreateTempSubdirectory().FullName;
	protected GameMaster game;
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter log = new StringWriter();

	protected SceneTest()
	{
		Application.persistentDataPath = dataPath;
		Console.SetOut(log);
		Restart();
	}

	protected Character character
	{
		get { return game.character; }
	}

	protected PlayerData player
	{
		get { return game.dataManager.data.player; }
	}

	/// <summary>
	/// Loads the scene anew and lets GameMaster start it.
	/// </summary>
	protected void Restart()
	{
		game = Program.BuildScene();
		Engine.Frame(Program.FrameStep);
	}

	/// <summary>
	/// The log since the last call.
	/// </summary>
	protected string Log()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// Delivers a collision to the bone at the given closing speed; its impact force is 2.5 times
	/// that.
	/// </summary>
	protected static void Hit(Rigidbody bone, float speed)
	{
		ContactPoint contact = new ContactPoint { point = new Vector3(1, 2, 3), normal = new Vector3(0, 1, 0) };
		bone.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new ContactPoint[] { contact }, relativeVelocity = new Vector3(0, speed, 0) });
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(dataPath, true);
	}
}
