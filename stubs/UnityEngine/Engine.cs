// Stand-in for the Unity engine: the host's side of it, which the example and the tests drive in
// place of the engine's player loop and scene loading. Not part of Unity's own API.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Runs one frame of the given length: Start for new behaviours, then FixedUpdate, Update
		/// and a step of each running coroutine.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			ForEachBehaviour(behaviour => {
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Message("Start", null);
				}
			});
			ForEachBehaviour(behaviour => behaviour.Message("FixedUpdate", null));
			ForEachBehaviour(behaviour => behaviour.Message("Update", null));
			ForEachBehaviour(behaviour => behaviour.AdvanceCoroutines());
			Input.EndFrame();
		}

		/// <summary>
		/// Destroys every object that was not kept with DontDestroyOnLoad, as loading a new scene
		/// does.
		/// </summary>
		public static void Clear()
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (go && !go.keepOnLoad && go.transform.parent == null)
					Object.Destroy(go);
			}
		}

		private static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all)
			{
				foreach (Component component in go.components)
				{
					if (component is MonoBehaviour)
						behaviours.Add((MonoBehaviour)component);
				}
			}

			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
					action(behaviour);
			}
		}
	}
}
