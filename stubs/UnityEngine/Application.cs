// Stand-in for UnityEngine's Application (the engine is not rebuilt here): data path, levels, URLs, platform facts.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		static string s_LevelName = "";
		static int s_Level;

		public static string persistentDataPath { get; private set; } = "";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string version { get { return "1.0"; } }
		public static int targetFrameRate { get; set; } = -1;
		// Set by the start or a test to stand for the device's settings and network.
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		// The URLs the game asked to open, oldest first.
		public static readonly List<string> openedURLs = new List<string>();
		// The levels of the build, by index (no scene files exist; a level's name gets the next index when first loaded, so the first scene is 0).
		public static readonly List<string> levelsInBuild = new List<string>();

		public static string loadedLevelName { get { return s_LevelName; } }

		public static void OpenURL(string url) { openedURLs.Add(url); }

		public static void LoadLevel(string name) { LoadLevelAsync(name); }
		public static void LoadLevel(int index) { LoadLevelAsync(index); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			int index = levelsInBuild.IndexOf(name);
			if (index < 0)
			{
				levelsInBuild.Add(name);
				index = levelsInBuild.Count - 1;
			}
			return Load(name, index);
		}
		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Load(index >= 0 && index < levelsInBuild.Count ? levelsInBuild[index] : "", index);
		}
		// The load happens at the end of the current frame: what isn't kept goes, the survivors hear OnLevelWasLoaded.
		static AsyncOperation Load(string name, int index)
		{
			var op = new AsyncOperation();
			EngineScene.QueueLoad(op, () =>
			{
				EngineScene.UnloadForLevel();
				s_LevelName = name;
				s_Level = index;
				Time.s_LevelLoad = Time.s_Time;
				EngineScene.SendToAll("OnLevelWasLoaded", index);
			});
			return op;
		}

		public static void Quit()
		{
			EngineScene.SendToAll("OnApplicationQuit", null);
			foreach (GameObject go in EngineScene.s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) go.DestroyNow();
			PlayerPrefs.Save();
		}

		internal static void Reset(string path)
		{
			persistentDataPath = path ?? "";
			if (persistentDataPath != "") Directory.CreateDirectory(persistentDataPath);
			s_LevelName = "";
			s_Level = 0;
			targetFrameRate = -1;
			systemLanguage = SystemLanguage.English;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			openedURLs.Clear();
			levelsInBuild.Clear();
		}
	}
}
