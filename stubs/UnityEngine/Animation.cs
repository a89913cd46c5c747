// Stand-in for Unity's engine (UnityEngine, Unity 4): legacy Animation, AnimationState, AnimationClip, AnimationEvent and AnimationCurve; plays clips for their length, fires their events and moves transforms along their position curves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public string stringParameter = "";
		public int intParameter;
		public float floatParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> evs = new List<AnimationEvent>();
		/// <summary>Seconds; settable here (the host gives clips their length). 1 by default.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationClip() { length = 1f; }
		public void AddEvent(AnimationEvent evt) { if (evt != null) evs.Add(evt); }
		public AnimationEvent[] events { get { return evs.OrderBy(e => e.time).ToArray(); } set { evs.Clear(); if (value != null) evs.AddRange(value); } }

		// curves: the host animates a Transform's localPosition.x/y/z (of the object or a child by path)
		readonly List<KeyValuePair<string[], AnimationCurve>> curves = new List<KeyValuePair<string[], AnimationCurve>>();
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (type == typeof(Transform) && propertyName.StartsWith("localPosition.")) curves.Add(new KeyValuePair<string[], AnimationCurve>(new[] { relativePath, propertyName.Substring(14) }, curve));
		}
		internal void Sample(Transform root, float time)
		{
			foreach (KeyValuePair<string[], AnimationCurve> c in curves)
			{
				Transform t = string.IsNullOrEmpty(c.Key[0]) ? root : root.Find(c.Key[0]);
				if (t == null) continue;
				Vector3 p = t.localPosition;
				float v = c.Value.Evaluate(time);
				if (c.Key[1] == "x") p.x = v; else if (c.Key[1] == "y") p.y = v; else p.z = v;
				t.localPosition = p;
			}
		}
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Keys joined by straight lines (no tangents), held flat before the first and after the last.</summary>
	public class AnimationCurve
	{
		readonly Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time) return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal AnimationClip clipRef;
		internal int playId;
		float t;
		public string name { get; set; }
		public AnimationClip clip { get { return clipRef; } }
		public bool enabled { get; set; }
		public float time { get { return t; } set { t = value; playId++; } }
		public float speed { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clipRef == null ? 0f : clipRef.length; } }
		internal float rawTime { get { return t; } set { t = value; } }
		internal AnimationState() { speed = 1f; }
		internal WrapMode Effective
		{
			get
			{
				WrapMode w = wrapMode;
				if (w == WrapMode.Default && owner != null) w = owner.wrapMode;
				if (w == WrapMode.Default && clipRef != null) w = clipRef.wrapMode;
				return w == WrapMode.Default ? WrapMode.Once : w;
			}
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField] AnimationClip m_Clip;
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] bool m_PlayAutomatically = true;
		[SerializeField] WrapMode m_WrapMode;
		List<AnimationState> states;
		bool autoPlayed;

		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					for (int i = 0; i < m_Clips.Count; i++) states.Add(NewState(m_Clips[i], m_Names[i]));
				}
				return states;
			}
		}
		AnimationState NewState(AnimationClip c, string n) { return new AnimationState { owner = this, clipRef = c, name = n }; }

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState old = this[newName];
			if (old != null) { old.clipRef = clip; int i = m_Names.IndexOf(newName); if (i >= 0) m_Clips[i] = clip; return; }
			States.Add(NewState(clip, newName));
			m_Clips.Add(clip); m_Names.Add(newName);
		}

		public bool Play() { return m_Clip != null && Play(m_Clip.name, PlayMode.StopSameLayer); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>Plays the state by name; a state already playing goes on without rewinding. False for an unknown name.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState st = this[animation];
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in States)
				if (s != st && s.enabled && (mode == PlayMode.StopAll || s.layer == st.layer)) StopState(s);
			if (!st.enabled) { st.enabled = true; st.playId++; }
			return true;
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		static void StopState(AnimationState s) { s.enabled = false; s.rawTime = 0f; s.playId++; }

		internal void AutoPlay()
		{
			if (autoPlayed || !m_PlayAutomatically || m_Clip == null) return;
			autoPlayed = true;
			Play();
		}

		// one frame: advance playing states, fire the events whose time is crossed, wrap or stop at the end
		internal void Advance(float dt)
		{
			if (!enabledFlag) return;
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled || s.speed <= 0f || dt <= 0f) continue;
				float len = s.length, old = s.rawTime, nt = old + dt * s.speed;
				int id = s.playId;
				WrapMode wm = s.Effective;
				bool loop = wm == WrapMode.Loop || wm == WrapMode.PingPong;
				if (loop)
				{
					if (len <= 0f) { s.rawTime = 0f; continue; }
					if (old >= len) { old %= len; nt = old + dt * s.speed; }
					s.rawTime = nt;
					for (int guard = 0; guard < 1000 && nt >= len; guard++)
					{
						if (!Fire(s, old, len, true, id)) break;
						nt -= len; old = 0f; s.rawTime = nt;
					}
					if (s.playId == id && s.enabled) { s.rawTime = nt; Fire(s, old, nt, false, id); }
					continue;
				}
				if (nt < len) { s.rawTime = nt; Fire(s, old, nt, false, id); continue; }
				if (old < len || (len <= 0f && old <= 0f)) { s.rawTime = Math.Max(len, 0f); if (!Fire(s, old, len, true, id)) continue; }
				if (s.playId != id || !s.enabled) continue;
				if (wm == WrapMode.ClampForever) { s.rawTime = len; continue; }
				if (s.clip != null) s.clip.Sample(transform, len);
				StopState(s);
			}
			foreach (AnimationState s in States.ToArray())
				if (s.enabled && s.clip != null) s.clip.Sample(transform, s.rawTime);
		}

		// fires events with from <= time < to (or <= to when inclusive); false when the state was stopped or restarted meanwhile
		bool Fire(AnimationState s, float from, float to, bool inclusive, int id)
		{
			if (s.clip == null) return true;
			foreach (AnimationEvent e in s.clip.events)
			{
				if (e.time < from || e.time > to || (!inclusive && e.time >= to)) continue;
				Send(e);
				if (s.playId != id || !s.enabled || destroyed) return false;
			}
			return true;
		}

		void Send(AnimationEvent e)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				foreach (MethodInfo m in Messages.Methods(c.GetType(), e.functionName))
				{
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) args = new object[0];
					else if (ps.Length == 1) args = new[] { Arg(ps[0].ParameterType, e) };
					else continue;
					any = true;
					Messages.Call(c, m, args);
					break;
				}
			}
			if (!any && e.messageOptions == SendMessageOptions.RequireReceiver)
				Debug.LogWarning("AnimationEvent '" + e.functionName + "' has no receiver on " + go.name);
		}
		static object Arg(Type t, AnimationEvent e)
		{
			if (t == typeof(AnimationEvent)) return e;
			if (t == typeof(string)) return e.stringParameter;
			if (t == typeof(int)) return e.intParameter;
			if (t == typeof(float)) return e.floatParameter;
			if (t == typeof(bool)) return e.intParameter != 0;
			if (t.IsEnum) return Enum.ToObject(t, e.intParameter);
			if (typeof(Object).IsAssignableFrom(t)) return t.IsInstanceOfType(e.objectReferenceParameter) ? e.objectReferenceParameter : null;
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		}
	}
}
