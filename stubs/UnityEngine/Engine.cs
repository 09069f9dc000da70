// A plain stand-in for the Unity engine's own part, not Unity itself: it holds the scenes by build
// index and runs one frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each scene's builder by build index; the host fills it, as Unity's build settings would.
		/// </summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static int pendingScene = -1;

		/// <summary>
		/// Build index of the scene that is open.
		/// </summary>
		public static int Scene { get; private set; }

		internal static void Add(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		/// <summary>
		/// Drops the open scene's objects, builds the one with that build index, then calls Awake on
		/// each, as Unity does once a scene's fields are all set.
		/// </summary>
		public static void Open(int buildIndex)
		{
			behaviours.Clear();
			Scene = buildIndex;
			Scenes[buildIndex]();
			foreach(MonoBehaviour behaviour in behaviours) behaviour.Call("Awake");
		}

		/// <summary>
		/// Start on each behaviour not yet started, then Update on each, in creation order, then the
		/// pending scene load.
		/// </summary>
		public static void Frame(float deltaTime, params KeyCode[] keysDown)
		{
			Time.deltaTime = deltaTime;
			Input.keysDown = keysDown;
			foreach(MonoBehaviour behaviour in behaviours) {
				if(!behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach(MonoBehaviour behaviour in behaviours) behaviour.Call("Update");
			if(pendingScene >= 0) {
				int buildIndex = pendingScene;
				pendingScene = -1;
				Open(buildIndex);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The scene replaces the open one at the end of the frame; static fields keep their values.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pendingScene = sceneBuildIndex;
		}
	}
}
