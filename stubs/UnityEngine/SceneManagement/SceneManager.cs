// Stand-in for the Unity engine's SceneManager: records the loaded scenes (a single load replaces
// them and destroys their objects, an additive load adds one) and raises sceneLoaded. Scene
// contents are not built: a loaded scene holds no objects of its own.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }

		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		private static readonly List<Scene> loaded = new List<Scene>();
		private static readonly List<(Scene scene, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(Scene, LoadSceneMode, AsyncOperation)>();

		/// <summary>The build settings' scene list, by which scenes are loaded by index.</summary>
		public static readonly List<string> scenesInBuild = new List<string>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>Loads a scene at the start of the next frame.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneName, mode);
		}

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			LoadSceneAsync(sceneBuildIndex, mode);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			AsyncOperation operation = new AsyncOperation();
			int index = scenesInBuild.IndexOf(sceneName);
			pending.Add((new Scene { name = sceneName, buildIndex = index }, mode, operation));
			return operation;
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
		{
			return LoadSceneAsync(scenesInBuild[sceneBuildIndex], mode);
		}

		public static Scene GetActiveScene()
		{
			return loaded.FirstOrDefault();
		}

		public static Scene GetSceneAt(int index)
		{
			return loaded[index];
		}

		public static Scene GetSceneByName(string name)
		{
			return loaded.FirstOrDefault(s => s.name == name);
		}

		public static Scene GetSceneByBuildIndex(int buildIndex)
		{
			return loaded.FirstOrDefault(s => s.buildIndex == buildIndex);
		}

		internal static void FinishLoads()
		{
			foreach (var load in pending.ToArray())
			{
				pending.Remove(load);
				if (load.mode == LoadSceneMode.Single)
				{
					loaded.Clear();
					foreach (GameObject go in GameObject.all.ToArray())
						if (go.transform.parent == null && !go.dontDestroyOnLoad)
							go.DestroyNow();
				}
				loaded.Add(load.scene);
				load.operation.isDone = true;
				sceneLoaded?.Invoke(load.scene, load.mode);
			}
		}

		internal static void Reset()
		{
			loaded.Clear();
			pending.Clear();
		}
	}

	public static class SceneUtility
	{
		/// <summary>The asset path of the build settings' scene at this index.</summary>
		public static string GetScenePathByBuildIndex(int buildIndex)
		{
			return "Assets/" + SceneManager.scenesInBuild[buildIndex] + ".unity";
		}
	}
}
