// Stand-in for Unity's engine (UnityEngine, Unity 4): Application (level loading through EngineHost), AsyncOperation and WWW with its form.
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

	/// <summary>A POST of a form. The stand-in waits for the answer when it is made, so runs do not depend on the network's pace.</summary>
	public sealed class WWW
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task<string> request;

		public WWW(string url, WWWForm form)
		{
			request = Post(url, form);
			try { request.Wait(); }
			catch (AggregateException) { }
		}

		static async System.Threading.Tasks.Task<string> Post(string url, WWWForm form)
		{
			System.Net.Http.HttpResponseMessage response = await client.PostAsync(url, new System.Net.Http.FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
			return await response.EnsureSuccessStatusCode().Content.ReadAsStringAsync().ConfigureAwait(false);
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
	}

	/// <summary>The fields of a form, sent url-encoded in the request's body.</summary>
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
