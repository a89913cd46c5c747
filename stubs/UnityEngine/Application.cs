// Stand-in for Unity's engine (UnityEngine, Unity 4): Application (level loading through EngineHost, platform, paths), AsyncOperation and an offline WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17
	}
	public enum SystemLanguage { English = 10, German = 15, French = 14, Spanish = 34, Italian = 21, Russian = 30, SerboCroatian = 31, Unknown = 42 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }
		public static int levelCount { get { return EngineHost.LevelCount; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; }
		public static string version { get { return "1.0"; } }
		public static string unityVersion { get { return "4.6.0"; } }
		public static string bundleIdentifier { get { return "com.example.game"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string persistentDataPath { get { return Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)); } }
		public static string temporaryCachePath { get { return Path.GetTempPath(); } }

		static Application() { loadedLevelName = ""; }

		/// <summary>Loads at the end of the current frame (EngineHost.Step).</summary>
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, -1, null); }
		public static void LoadLevel(int index) { EngineHost.RequestLoad(null, index, null); }
		public static AsyncOperation LoadLevelAsync(string levelName) { AsyncOperation op = new AsyncOperation(); EngineHost.RequestLoad(levelName, -1, op); return op; }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); EngineHost.RequestLoad(null, index, op); return op; }
		public static void Quit()
		{
			foreach (GameObject go in EngineHost.AllObjects)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Messages.Send(c, "OnApplicationQuit");
			EngineHost.QuitRequested = true;
		}
		public static void OpenURL(string url) { }
		public static void CaptureScreenshot(string filename) { }
		public static void ExternalCall(string functionName, params object[] args) { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; }
		internal AsyncOperation() { allowSceneActivation = true; }
	}

	/// <summary>A GET request. The stand-in waits for the answer when it is made, so runs do not depend on the network's pace.</summary>
	public sealed class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task<string> request;

		public WWW(string url)
		{
			request = client.GetStringAsync(url);
			try { request.Wait(); }
			catch (AggregateException) { }
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
