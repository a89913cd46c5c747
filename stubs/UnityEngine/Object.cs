// Stand-in for Unity's engine (UnityEngine, Unity 4): Object (== null for destroyed objects, Instantiate, Destroy, Find*), attributes, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int instanceId = ++nextId;
		internal bool destroyed;
		string objName = "";

		internal static int NewId() { return ++nextId; }
		public virtual string name { get { return objName; } set { objName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return instanceId; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// ---- creation and destruction
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Instantiate(original, null, null); }
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.ScheduleDestroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			if (IsNull(target)) return;
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		// ---- finding (scene objects only; active GameObjects, as Unity does)
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindAll(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = FindAll(type).ToList();
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	// ---- attributes (no effect here, except SerializeField marks a field for Instantiate's copy)
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

	/// <summary>
	/// Every message goes to standard error here rather than to Unity's Console window and log
	/// file.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}

	// Instantiate: copies the hierarchy and the serialized fields (public or [SerializeField]) as Unity does;
	// references to objects inside the copied hierarchy are re-pointed to their copies; other fields keep
	// what the component's constructor gave them.
	internal static class Cloner
	{
		public static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
			if (src == null)
			{
				// A plain Object such as an asset is copied shallowly here, so arrays, lists and
				// other reference fields stay shared with the original. Unity copies through
				// serialization and gives the clone its own.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.instanceId = Object.NewId();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			EngineHost.BeginDefer();
			try
			{
				Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
				List<Component> made = new List<Component>();
				GameObject root = CloneTree(src, null, map, made);
				root.name = src.name + "(Clone)";
				root.tr.localPos = pos.HasValue ? pos.Value : src.tr.position;
				root.tr.localRot = rot.HasValue ? rot.Value : src.tr.rotation;
				root.tr.localScl = src.tr.localScl;
				foreach (KeyValuePair<Object, Object> kv in map.ToArray())
				{
					Component s = kv.Key as Component, d = kv.Value as Component;
					if (s == null || s is Transform) continue;
					CopyFields(s, d, s.GetType(), map);
					if (s is Behaviour) ((Behaviour)d).enabledFlag = ((Behaviour)s).enabledFlag;
				}
				foreach (Component c in made) EngineHost.ComponentAdded(c);
				return map[original];
			}
			finally { EngineHost.EndDefer(); }
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject g = new GameObject(src.name, false);
			g.tag = src.tag; g.layer = src.layer; g.activeSelfFlag = src.activeSelfFlag;
			map[src] = g; map[src.tr] = g.tr;
			g.tr.localPos = src.tr.localPos; g.tr.localRot = src.tr.localRot; g.tr.localScl = src.tr.localScl;
			if (parent != null) { g.tr.parentTr = parent; parent.children.Add(g.tr); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.components.Add(n);
				map[c] = n;
				made.Add(n);
			}
			foreach (Transform ch in src.tr.children.ToArray()) if (!ch.destroyed) CloneTree(ch.go, g.tr, map, made);
			return g;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
#pragma warning disable SYSLIB0050
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
#pragma warning restore SYSLIB0050
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					bool ok;
					object v = CopyValue(f.GetValue(src), map, 0, out ok);
					if (ok) f.SetValue(dst, v);
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				bool eok;
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1, out eok), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				bool eok;
				foreach (object item in (IList)v) n.Add(CopyValue(item, map, depth + 1, out eok));
				return n;
			}
			// Serializable classes are copied here only when they are declared in the same
			// assembly as this Object class. A field of any other such class keeps the clone's
			// constructor value, while Unity also copies serializable classes from game scripts.
			if (depth < 7 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(Object).Assembly
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map);
				return n;
			}
			ok = false;
			return null;
		}
	}
}
