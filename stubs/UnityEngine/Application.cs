// Stand-in for Unity's engine (UnityEngine, Unity 4): Application (level loading through EngineHost), AsyncOperation and an offline WWW.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		static Application() { loadedLevelName = ""; }

		/// <summary>Loads at the end of the current frame (EngineHost.Step).</summary>
		public static void LoadLevel(string name) { EngineHost.RequestLoad(name, -1, null); }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); EngineHost.RequestLoad(null, index, op); return op; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		internal AsyncOperation() { }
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
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
	}
}
