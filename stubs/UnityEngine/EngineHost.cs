// Stand-in for Unity's engine (UnityEngine, Unity 4): the player loop, scene loading and object lifetime, driven by the host program.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameTime = 0.05f;

		class Scene { public string name; public int index; public Action build; }
		static readonly List<Scene> scenes = new List<Scene>();
		static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
		static bool dirty;
		static int deferDepth;                                            // > 0: Awake/OnEnable wait (scene build, Instantiate)
		static readonly List<Component> pendingAwake = new List<Component>();
		class PendingDestroy { public Object obj; public double at; }
		static readonly List<PendingDestroy> pendingDestroy = new List<PendingDestroy>();
		static Scene pendingLoad;
		static AsyncOperation pendingOp;

		/// <summary>Exceptions thrown by scripts (messages, coroutines, Invoke): logged, kept here, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Raised with the scene's name once a scene has loaded (after OnLevelWasLoaded).</summary>
		public static event Action<string> SceneLoaded;

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			scenes.RemoveAll(s => s.name == name);
			scenes.Add(new Scene { name = name, index = buildIndex, build = build });
		}

		public static IEnumerable<GameObject> AllObjects { get { return SceneObjects().ToArray(); } }

		/// <summary>A prefab: an object outside the scene (not found, not updated, no messages), for Resources.Register and pools; Instantiate makes live copies.</summary>
		public static GameObject CreatePrefab(string name) { return new GameObject(name, true); }

		// ---- scenes
		public static void LoadScene(string name)
		{
			Scene s = FindScene(name);
			if (s == null) throw new ArgumentException("No scene registered under the name " + name);
			DoLoad(s);
		}
		static Scene FindScene(string name) { return scenes.FirstOrDefault(s => s.name == name) ?? scenes.FirstOrDefault(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase)); }
		internal static void RequestLoad(string name, int index, AsyncOperation op)
		{
			Scene s = name != null ? FindScene(name) : scenes.FirstOrDefault(x => x.index == index);
			if (s == null)
			{
				Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				if (op != null) { op.isDone = true; op.progress = 1f; }
				return;
			}
			if (pendingOp != null && pendingOp != op) { pendingOp.isDone = true; pendingOp.progress = 1f; }
			pendingLoad = s; pendingOp = op;
		}

		static void DoLoad(Scene s)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && (object)go.tr.parentTr == null && !go.keepOnLoad) DestroyNow(go, true);
			Application.loadedLevel = s.index;
			Application.loadedLevelName = s.name;
			Time.levelLoad = Time.now;
			deferDepth++;
			try { if (s.build != null) s.build(); }
			finally { deferDepth--; Flush(); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Messages.Send(mb, "OnLevelWasLoaded", s.index);
			Action<string> h = SceneLoaded;
			if (h != null) h(s.name);
		}

		// ---- frames
		public static void Step()
		{
			// Each frame here sends Start, Update and LateUpdate, with coroutines and invokes in
			// between, and runs the trigger step last. No FixedUpdate or OnGUI message is ever
			// sent, unlike Unity, and the trigger step comes after LateUpdate, whereas Unity's
			// physics step runs before Update.
			Time.Advance(FrameTime);
			MouseOver();
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy) { mb.started = true; Messages.Send(mb, "Start"); }
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy) Messages.Send(mb, "Update");
			Coroutines.Run();
			Coroutines.RunInvokes();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.enabledFlag && !mb.destroyed && mb.go.activeInHierarchy) Messages.Send(mb, "LateUpdate");
			foreach (NavMeshAgent a in ActiveComponents<NavMeshAgent>()) a.Move(Time.deltaTime);
			foreach (Animation a in ActiveComponents<Animation>()) a.Advance(Time.deltaTime);
			Physics.StepTriggers();
			RunDestroys();
			if (pendingLoad != null)
			{
				Scene s = pendingLoad; AsyncOperation op = pendingOp;
				pendingLoad = null; pendingOp = null;
				DoLoad(s);
				if (op != null) { op.progress = 1f; op.isDone = true; }
			}
			Compact();
		}

		// OnMouseEnter/OnMouseExit: the collider under the mouse (or touch), as Unity finds it each frame.
		static GameObject hovered;
		/// <summary>
		/// Only OnMouseEnter and OnMouseExit are sent here, and only to live MonoBehaviours. Unity
		/// also sends OnMouseOver every frame while the pointer stays on the collider.
		/// </summary>
		static void MouseOver()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			GameObject now = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
			if (now == hovered) return;
			GameObject was = hovered;
			hovered = now;
			foreach (var pair in new[] { new { go = was, message = "OnMouseExit" }, new { go = now, message = "OnMouseEnter" } })
				if (pair.go != null && pair.go.activeInHierarchy)
					foreach (Component c in pair.go.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).live) Messages.Send(c, pair.message);
		}

		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < n; i++) Step();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); pendingAwake.Clear(); pendingDestroy.Clear(); scenes.Clear();
			pendingLoad = null; pendingOp = null; deferDepth = 0; dirty = false; hovered = null;
			Coroutines.Clear(); Physics.ClearTriggers(); Resources.Clear();
			Time.Reset(); Screen.width = 1280; Screen.height = 720; Input.Reset();
			PlayerPrefs.Reload();
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Exceptions.Clear();
		}

		// ---- internals used by the other stand-in files
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		internal static void RegisterObject(GameObject go) { if (!go.isAsset) objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < objects.Count; i++)
			{
				GameObject g = objects[i];
				if (!g.destroyed && !g.isAsset) yield return g;
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static List<T> ActiveComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.destroyed) list.Add((T)c);
			return list;
		}

		static void Compact()
		{
			if (!dirty) return;
			objects.RemoveAll(g => g.destroyed || g.isAsset);
			dirty = false;
		}

		internal static void MakeAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform t in go.tr.children) MakeAsset(t.go);
			dirty = true;
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer() { deferDepth--; if (deferDepth == 0) Flush(); }
		static void Flush()
		{
			if (deferDepth > 0) return;
			Component[] list = pendingAwake.ToArray();
			pendingAwake.Clear();
			foreach (Component c in list)
				if (!c.destroyed && !c.go.isAsset && c.go.activeInHierarchy) Activate(c);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if ((object)go == null || go.destroyed) throw new NullReferenceException("AddComponent on a destroyed GameObject");
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + type + " is not a component type");
				return null;
			}
			if (type == typeof(Transform)) return go.tr;
			// RequireComponent attributes on the type are not looked at here, whereas Unity first
			// adds any components the script requires.
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) EmptyLists(c);
			c.go = go;
			go.components.Add(c);
			ComponentAdded(c);
			return c;
		}

		// Unity's serializer leaves no serialized list or array field of a script null: an unset one is empty.
		static void EmptyLists(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					bool list = ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>));
#pragma warning disable SYSLIB0050
					if (list && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && f.GetValue(c) == null)
#pragma warning restore SYSLIB0050
						f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
				}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.go.isAsset) return;
			if (deferDepth > 0) { pendingAwake.Add(c); return; }
			if (c.go.activeInHierarchy) Activate(c);
		}

		// c's object is (now) active in the hierarchy
		static void Activate(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				if (!mb.awoken) { mb.awoken = true; Messages.Send(mb, "Awake"); }
				if (mb.enabledFlag && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Messages.Send(mb, "OnEnable"); }
			}
			else if (c is AudioSource && ((AudioSource)c).enabledFlag && ((AudioSource)c).playOnAwake && ((AudioSource)c).clip != null) ((AudioSource)c).Play();
		}

		static void Deactivate(Component c)
		{
			if (c is NavMeshAgent) ((NavMeshAgent)c).Disabled();
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (mb.live) { mb.live = false; Messages.Send(mb, "OnDisable"); }
			Coroutines.Stop(mb, x => true);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.destroyed || (object)b.go == null || b.go.isAsset || !b.go.activeInHierarchy) return;
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null)
			{
				if (!mb.awoken) return;
				if (mb.enabledFlag && !mb.live) { mb.live = true; Messages.Send(mb, "OnEnable"); }
				else if (!mb.enabledFlag && mb.live) { mb.live = false; Messages.Send(mb, "OnDisable"); }
			}
			else if (b is NavMeshAgent && !b.enabledFlag) ((NavMeshAgent)b).Disabled();
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeSelfFlag == value) return;
			bool was = go.activeInHierarchy;
			go.activeSelfFlag = value;
			HierarchyChanged(go, was);
		}

		// go's activeInHierarchy may have changed (SetActive, reparenting)
		internal static void HierarchyChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isAsset || go.destroyed) return;
			List<GameObject> changed = new List<GameObject>();
			Collect(go, changed);
			foreach (GameObject g in changed)
				foreach (Component c in g.components.ToArray())
				{
					if (!now) Deactivate(c);
					else if (deferDepth > 0) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); }
					else if (g.activeInHierarchy) Activate(c);
				}
		}
		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.tr.children) if (t.go.activeSelfFlag) Collect(t.go, into);
		}

		// ---- destruction
		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new PendingDestroy { obj = obj, at = delay <= 0 ? double.NegativeInfinity : Time.now + delay });
		}

		static void RunDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<PendingDestroy> ready = pendingDestroy.Where(p => p.at <= Time.now + Time.Eps).ToList();
				if (ready.Count == 0) return;
				foreach (PendingDestroy p in ready) pendingDestroy.Remove(p);
				foreach (PendingDestroy p in ready) DestroyNow(p.obj, false);
			}
		}

		internal static void DestroyNow(Object obj, bool immediate)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				List<GameObject> all = new List<GameObject>();
				Subtree(go, all);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Messages.Send(c, "OnDisable"); }
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null) continue;
						if (mb.awoken && !g.isAsset) Messages.Send(mb, "OnDestroy");
						Coroutines.Stop(mb, x => true); Coroutines.CancelInvoke(mb, null);
					}
				if ((object)go.tr.parentTr != null) { go.tr.parentTr.children.Remove(go.tr); go.tr.parentTr = null; }
				foreach (GameObject g in all)
				{
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
				}
				dirty = true;
				return;
			}
			if (obj is Transform) { Debug.LogError("Destroying the Transform component is not allowed; destroy its GameObject."); return; }
			Component comp = obj as Component;
			if (comp != null)
			{
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null)
				{
					if (mb.live) { mb.live = false; Messages.Send(mb, "OnDisable"); }
					if (mb.awoken) Messages.Send(mb, "OnDestroy");
					Coroutines.Stop(mb, x => true); Coroutines.CancelInvoke(mb, null);
				}
				if ((object)comp.go != null) comp.go.components.Remove(comp);
				comp.destroyed = true;
				return;
			}
			obj.destroyed = true;
		}
		static void Subtree(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.tr.children) Subtree(t.go, into);
		}
	}
}
