// Stand-in for Unity's engine (UnityEngine, Unity 4): Resources.Load of assets the host registered, blank placeholders for art that is not there.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Placeholder type for Load(path) without a type, by the path's first folders (as the scripts cast them):
		/// "Audio/" → AudioClip, "Texture/" and "ShopTextures/" → Texture2D. Other paths (prefabs, the boss clips) give null unless registered.
		/// </summary>
		static readonly Dictionary<string, Type> PlaceholderFolders = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
		{
			{ "Audio/", typeof(AudioClip) },
			{ "Texture/", typeof(Texture2D) },
			{ "ShopTextures/", typeof(Texture2D) },
		};

		/// <summary>Load(path) returns this asset from now on. A GameObject registered here becomes a prefab (out of the scene, no messages).</summary>
		public static void Register(string path, Object asset)
		{
			if (path == null) return;
			assets[Norm(path)] = asset;
			GameObject go = asset as GameObject ?? (asset is Component ? ((Component)asset).gameObject : null);
			if (go != null && !go.isAsset) EngineHost.MakeAsset(go.transform.root.gameObject);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			Type want = systemTypeInstance ?? typeof(Object);
			string key = Norm(path);
			Object found;
			if (assets.TryGetValue(key, out found) && !Object.IsNull(found))
			{
				if (want.IsInstanceOfType(found)) return found;
				GameObject g = found as GameObject;
				if (g != null && typeof(Component).IsAssignableFrom(want)) return g.GetComponent(want);
			}
			if (want == typeof(Object))
				want = PlaceholderFolders.Where(kv => key.StartsWith(kv.Key, StringComparison.OrdinalIgnoreCase)).Select(kv => kv.Value).FirstOrDefault();
			if (want == null || want == typeof(GameObject) || typeof(Component).IsAssignableFrom(want) || want.IsAbstract) return null;
			if (want == typeof(Texture)) want = typeof(Texture2D);
			string pkey = want.FullName + ":" + key;
			if (placeholders.TryGetValue(pkey, out found)) return found;
			Object blank = Blank(want);
			if (blank == null) return null;
			blank.name = key.Substring(key.LastIndexOf('/') + 1);
			placeholders[pkey] = blank;
			return blank;
		}
		static Object Blank(Type t)
		{
			if (t == typeof(Texture2D)) return new Texture2D(64, 64);
			if (t == typeof(Material)) return new Material((Shader)null);
			if (t == typeof(Shader)) return new Shader();
			try { return (Object)Activator.CreateInstance(t, true); } catch { return null; }
		}
		static string Norm(string p) { return p.Replace('\\', '/').TrimStart('/'); }

		public static void UnloadAsset(Object assetToUnload) { }

		internal static void Clear() { assets.Clear(); placeholders.Clear(); }
	}
}
