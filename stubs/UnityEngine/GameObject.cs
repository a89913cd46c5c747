// Stand-in for Unity's engine (UnityEngine, Unity 4): GameObject (components, active state, tags, Find) and the component lookups shared with Component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tr;
		internal bool activeSelfFlag = true;
		internal bool keepOnLoad;    // DontDestroyOnLoad
		internal bool isAsset;       // a prefab/asset: not in the scene, gets no messages
		string tagName = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			tr = new Transform();
			tr.go = this;
			this.components.Add(tr);
			EngineHost.RegisterObject(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here, and null becomes Untagged, whereas Unity raises an error
		/// for a tag that is not defined.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
		/// <summary>
		/// A plain number with no range check here, whereas Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && ((object)tr.parentTr == null || tr.parentTr.go.activeInHierarchy); } }
		public void SetActive(bool value) { EngineHost.SetActive(this, value); }

		// ---- components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }
		public Component AddComponent(string className)
		{
			Type t = Lookup.FindType(className);
			if ((object)t == null) { Debug.LogError("AddComponent: no script named " + className); return null; }
			return AddComponent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			Type t = Lookup.FindType(type);
			return (object)t == null ? null : GetComponent(t);
		}
		public T[] GetComponents<T>() { return Lookup.Cast<T>(Lookup.Components(this, typeof(T), false, true)); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type) { return Lookup.Components(this, type, true, false).FirstOrDefault(); }

		// Unity 4 shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// ---- finding (active scene objects only)
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in EngineHost.SceneObjects())
				{
					if (go.name != parts[0] || !go.activeInHierarchy || (name.StartsWith("/") && (object)go.tr.parentTr != null)) continue;
					if (parts.Length == 1) return go;
					Transform t = go.tr.Find(parts[1]);
					if ((object)t != null && t.go.activeInHierarchy) return t.go;
				}
				return null;
			}
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that was never defined gives null here, and an empty array in
		/// FindGameObjectsWithTag, whereas Unity throws an exception saying that the tag is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go.tagName == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.SceneObjects().Where(go => go.tagName == tag && go.activeInHierarchy).ToArray();
		}
	}

	// Type lookup by name and component searches, shared by GameObject and Component.
	internal static class Lookup
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			lock (types)
			{
				Type found;
				if (types.TryGetValue(name, out found)) return found;
				Assembly own = typeof(Object).Assembly;
				foreach (Assembly asm in new[] { own }.Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => a != own)))
				{
					Type[] all;
					try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
					found = all.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
					if (found != null) break;
				}
				if (found != null) types[name] = found;
				return found;
			}
		}

		public static IEnumerable<Component> Components(GameObject go, Type type, bool children, bool includeInactive)
		{
			if (go.destroyed) yield break;
			if (includeInactive || go.activeInHierarchy)
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			if (children)
				foreach (Transform ch in go.tr.children.ToArray())
					foreach (Component c in Components(ch.go, type, true, includeInactive)) yield return c;
		}

		public static T[] Cast<T>(IEnumerable<Component> list) { return list.Cast<object>().Select(o => (T)o).ToArray(); }
	}
}
