// Stand-in for the localisation library: LanguageManager, texts per language from Resources/Languages/<code>.txt (key=value lines) beside the build.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
	static LanguageManager instance;

	// Made on first use on a GameObject kept across scene loads; starts in PlayerPrefs "Language", else "en".
	public static LanguageManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("LanguageManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<LanguageManager>();
				string code = PlayerPrefs.GetString("Language");
				instance.Load(string.IsNullOrEmpty(code) ? "en" : code);
			}
			return instance;
		}
	}

	public static string LanguagesFolder
	{
		get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Languages"); }
	}

	public event ChangeLanguageEventHandler OnChangeLanguage;

	Dictionary<string, string> texts = new Dictionary<string, string>();

	// The text of that key in the current language; the key itself when it has none.
	public string GetTextValue(string key)
	{
		string value;
		if (key != null && texts.TryGetValue(key, out value)) return value;
		return key;
	}

	// No art is shipped: whatever Resources holds under the key (a blank placeholder when nothing).
	public Texture GetTexture(string key)
	{
		return Resources.Load<Texture>(key);
	}

	public void ChangeLanguage(string code)
	{
		Load(code);
		if (OnChangeLanguage != null) OnChangeLanguage(this);
	}

	void Load(string code)
	{
		var loaded = new Dictionary<string, string>();
		string file = Path.Combine(LanguagesFolder, code + ".txt");
		if (File.Exists(file))
		{
			foreach (string raw in File.ReadAllLines(file, System.Text.Encoding.UTF8))
			{
				string line = raw.TrimEnd('\r');
				if (line.Length == 0 || line.StartsWith("#")) continue;
				int eq = line.IndexOf('=');
				if (eq <= 0) continue;
				loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}
		else Debug.LogWarning("LanguageManager: no texts for language " + code + " (" + file + ")");
		texts = loaded;
	}
}
