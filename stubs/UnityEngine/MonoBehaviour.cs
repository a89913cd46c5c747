// Stand-in for Unity's engine (UnityEngine, Unity 4): MonoBehaviour (coroutines, Invoke), yield instructions, Time, and message dispatch by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// Message methods (Awake, Start, Update, ...) are found by reflection: none is declared here.
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;   // live: OnEnable sent and no OnDisable since

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			foreach (MethodInfo m in Messages.Methods(GetType(), methodName))
			{
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args;
				if (ps.Length == 0) args = new object[0];
				else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) args = new object[] { value };
				else continue;
				IEnumerator e;
				try { e = (IEnumerator)m.Invoke(this, args); }
				catch (TargetInvocationException ex) { EngineHost.Report(ex.InnerException ?? ex); return null; }
				return Coroutines.Start(this, e, methodName);
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		/// <summary>
		/// Unity's MonoBehaviour also has InvokeRepeating, CancelInvoke and IsInvoking, but this
		/// stub offers only Invoke to scripts.
		/// </summary>
		public void Invoke(string methodName, float time) { Coroutines.AddInvoke(this, methodName, time); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;   // set only when started by name
		internal Coroutine nestedParent;  // set for a bare IEnumerator yielded by another coroutine
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double waitUntil;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Unity's Time also has members such as fixedDeltaTime, realtimeSinceStartup and
	/// maximumDeltaTime, which this stub does not have.
	/// </summary>
	public static class Time
	{
		// kept in double so that many fixed frames add up exactly enough; Now is what waits compare against
		internal static double now, unscaledNow, levelLoad;
		internal const double Eps = 1e-5;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get { return (float)unscaledNow; } }
		public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
		public static int frameCount { get; internal set; }
		static float scale = 1f;
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

		static Time() { Reset(); }
		internal static void Reset()
		{
			now = unscaledNow = levelLoad = 0;
			deltaTime = 0f;
			frameCount = 0; scale = 1f;
		}
		internal static void Advance(float frame)
		{
			frameCount++;
			unscaledNow += frame;
			deltaTime = frame * scale; now += (double)frame * scale;
		}
	}

	// Reflection lookup and calling of message methods (private ones too), most derived first.
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static MethodInfo[] Methods(Type t, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(t, out byName)) cache[t] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type x = t; x != null && x != typeof(MonoBehaviour) && x != typeof(Behaviour) && x != typeof(Component) && x != typeof(Object); x = x.BaseType)
				foreach (MethodInfo m in x.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return byName[name] = list.ToArray();
		}

		// Calls the method whose parameters fit args; a method without parameters is also accepted.
		public static bool Send(Component c, string name, params object[] args)
		{
			MethodInfo[] ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null; object[] use = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length != args.Length) continue;
				bool ok = true;
				for (int i = 0; i < ps.Length && ok; i++)
					ok = args[i] == null ? !ps[i].ParameterType.IsValueType : ps[i].ParameterType.IsInstanceOfType(args[i]);
				if (ok) { pick = m; use = args; break; }
			}
			if (pick == null) { pick = ms.FirstOrDefault(m => m.GetParameters().Length == 0); use = new object[0]; }
			if (pick == null) return false;
			Call(c, pick, use);
			return true;
		}

		public static void Call(Component c, MethodInfo m, object[] args)
		{
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { EngineHost.Report(e.InnerException ?? e); return; }
			IEnumerator ie = result as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (ie != null && mb != null) Coroutines.Start(mb, ie, null);
		}
	}

	// Runs coroutines and Invoke calls; the host steps them once a frame.
	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();
		class Pending { public MonoBehaviour owner; public string name; public double at; }
		static readonly List<Pending> invokes = new List<Pending>();

		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = name };
			running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { EngineHost.Report(e); more = false; }
			if (!more || c.done) { c.done = true; c.wait = null; return; }
			object w = c.routine.Current;
			c.wait = w; c.waitFrame = Time.frameCount;
			WaitForSeconds ws = w as WaitForSeconds;
			if (ws != null) c.waitUntil = Time.now + ws.seconds;
			IEnumerator nested = w as IEnumerator;
			if (nested != null)
			{
				Coroutine child = new Coroutine { owner = c.owner, routine = nested, nestedParent = c };
				running.Add(child);
				c.wait = child;
				Advance(child);
			}
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is WWW) return ((WWW)w).isDone && Time.frameCount > c.waitFrame;
			if (w is WaitForSeconds) return Time.frameCount > c.waitFrame && Time.now + Time.Eps >= c.waitUntil;
			// Any other yielded value, null included, resumes on the next frame here. Unity
			// resumes WaitForEndOfFrame later in the same frame and WaitForFixedUpdate after a
			// physics step, and this stub has no such timing.
			return Time.frameCount > c.waitFrame;
		}

		public static void Run()
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Kill(c); continue; }
				if (Ready(c)) Advance(c);
			}
			running.RemoveAll(c => c.done);
		}

		static void Kill(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine child in running.Where(x => x.nestedParent == c && !x.done).ToArray()) Kill(child);
		}

		public static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner == (object)owner && !c.done && c.nestedParent == null && which(c)) Kill(c);
		}

		public static void AddInvoke(MonoBehaviour owner, string name, float delay)
		{
			invokes.Add(new Pending { owner = owner, name = name, at = Time.now + delay });
		}
		public static void CancelInvoke(MonoBehaviour owner, string name) { invokes.RemoveAll(p => p.owner == (object)owner && (name == null || p.name == name)); }

		public static void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (p.owner.destroyed) { invokes.Remove(p); continue; }
				if (Time.now + Time.Eps < p.at || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				MethodInfo m = Messages.Methods(p.owner.GetType(), p.name).FirstOrDefault(x => x.GetParameters().Length == 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.name + " couldn't be called.");
				else Messages.Call(p.owner, m, new object[0]);
			}
		}

		public static void Clear() { running.Clear(); invokes.Clear(); }
	}
}
