// Stand-in for the game's score server (Service/UserService/GetPlayerScore and SetScore): a plain
// HTTP listener on 127.0.0.1 that keeps each player's score in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;

public class ScoreService
{
	readonly HttpListener listener = new HttpListener();
	readonly Dictionary<string, int> scores = new Dictionary<string, int>();

	/// <summary>The address the game is pointed at, ending in "/".</summary>
	public readonly string Url;

	/// <summary>Starts listening on a free port of 127.0.0.1.</summary>
	public ScoreService()
	{
		for (int attempt = 0; ; attempt++)
		{
			int port = new Random().Next(20000, 60000);
			try
			{
				Url = "http://127.0.0.1:" + port + "/";
				listener.Prefixes.Add(Url);
				listener.Start();
				break;
			}
			catch (HttpListenerException) when (attempt < 20)
			{
				listener.Prefixes.Clear();
			}
		}
		new Thread(Serve) { IsBackground = true }.Start();
	}

	/// <summary>The stored score of that player (nickname and email), 0 when none.</summary>
	public int ScoreOf(string nickname, string email)
	{
		lock (scores)
		{
			int score;
			return scores.TryGetValue(nickname + "\n" + email, out score) ? score : 0;
		}
	}

	void Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			string answer;
			int status = 200;
			// The game posts its ht as a form field in the request's body.
			string form = new StreamReader(context.Request.InputStream).ReadToEnd();
			var ht = MiniJSON.Json.Deserialize(HttpUtility.ParseQueryString(form)["ht"] ?? "") as Dictionary<string, object>;
			string path = context.Request.Url.AbsolutePath;
			if (ht == null)
			{
				status = 400;
				answer = "missing ht";
			}
			else if (path.EndsWith("/GetPlayerScore"))
				answer = Xml(ScoreOf(Field(ht, "nickname"), Field(ht, "email")).ToString());
			else if (path.EndsWith("/SetScore"))
			{
				lock (scores)
					scores[Field(ht, "nickname") + "\n" + Field(ht, "email")] = Convert.ToInt32(ht["score"]);
				answer = Xml("OK");
			}
			else
			{
				status = 404;
				answer = "no such service";
			}
			byte[] body = Encoding.UTF8.GetBytes(answer);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static string Field(Dictionary<string, object> ht, string key)
	{
		object value;
		return ht.TryGetValue(key, out value) && value != null ? value.ToString() : "";
	}

	// The answer's form: one <string> element, as the game reads it.
	static string Xml(string value)
	{
		return "<?xml version=\"1.0\" encoding=\"utf-8\"?><string>" + SecurityElement.Escape(value) + "</string>";
	}
}
