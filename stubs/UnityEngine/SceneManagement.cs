// Stand-in for the Unity engine's scene manager: scenes are built by the builders the host
// registered in build order; a load runs at the end of the frame (see Engine.LoadNow).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
		internal static int active = -1;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { buildIndex = active, name = active < 0 ? "" : builders[active].Key }; }

		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= builders.Count)
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
				return;
			}
			Engine.pendingScene = sceneBuildIndex;
		}

		public static void LoadScene(string sceneName) { LoadScene(builders.FindIndex(b => b.Key == sceneName)); }

		internal static void RaiseLoaded()
		{
			if (sceneLoaded != null) sceneLoaded(GetActiveScene(), LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			builders.Clear();
			active = -1;
			sceneLoaded = null;
		}
	}
}
