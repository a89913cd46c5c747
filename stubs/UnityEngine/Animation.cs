// Stand-in for Unity's engine (UnityEngine, Unity 4): legacy Animation, AnimationState, AnimationClip and AnimationEvent; plays clips for their length and fires their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
		public string stringParameter = "";
		public int intParameter;
		public float floatParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
		public AnimationState animationState { get; internal set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> evs = new List<AnimationEvent>();
		/// <summary>Seconds; settable here (the host gives clips their length). 1 by default.</summary>
		public float length { get; set; }
		public float frameRate { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public Bounds localBounds { get; set; }
		public AnimationClip() { length = 1f; frameRate = 30f; legacy = true; }
		public void AddEvent(AnimationEvent evt) { if (evt != null) evs.Add(evt); }
		public AnimationEvent[] events { get { return evs.OrderBy(e => e.time).ToArray(); } set { evs.Clear(); if (value != null) evs.AddRange(value); } }
		public void ClearCurves() { }
		public void SetCurve(string relativePath, Type type, string propertyName, object curve) { }
		public void EnsureQuaternionContinuity() { }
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
		public float weight { get; set; }
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clipRef == null ? 0f : clipRef.length; } }
		public float normalizedTime { get { return length > 0 ? t / length : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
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
		[SerializeField] bool m_AnimatePhysics;
		[SerializeField] AnimationCullingType m_CullingType;
		List<AnimationState> states;
		readonly List<string> queued = new List<string>();
		bool autoPlayed;

		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }
		public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
		public bool animatePhysics { get { return m_AnimatePhysics; } set { m_AnimatePhysics = value; } }
		public AnimationCullingType cullingType { get { return m_CullingType; } set { m_CullingType = value; } }
		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; if (value != null && this[value.name] == null) AddClip(value, value.name); }
		}
		public bool isPlaying { get { return States.Any(s => s.enabled); } }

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
		AnimationState NewState(AnimationClip c, string n) { return new AnimationState { owner = this, clipRef = c, name = n, weight = 0f }; }

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState old = this[newName];
			if (old != null) { old.clipRef = clip; int i = m_Names.IndexOf(newName); if (i >= 0) m_Clips[i] = clip; return; }
			States.Add(NewState(clip, newName));
			m_Clips.Add(clip); m_Names.Add(newName);
		}
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }
		public void RemoveClip(string clipName)
		{
			States.RemoveAll(s => s.name == clipName);
			int i = m_Names.IndexOf(clipName);
			if (i >= 0) { m_Names.RemoveAt(i); m_Clips.RemoveAt(i); }
		}
		public void RemoveClip(AnimationClip clip) { foreach (AnimationState s in States.Where(s => s.clip == clip).ToArray()) RemoveClip(s.name); }

		public bool Play() { return m_Clip != null && Play(m_Clip.name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return m_Clip != null && Play(m_Clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>Plays the state by name; a state already playing goes on without rewinding. False for an unknown name.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState st = this[animation];
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in States)
				if (s != st && s.enabled && (mode == PlayMode.StopAll || s.layer == st.layer)) StopState(s);
			if (!st.enabled) { st.enabled = true; st.playId++; }
			st.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState st = this[animation];
			if (st == null) return;
			if (!st.enabled) { st.enabled = true; st.playId++; }
			st.weight = targetWeight;
		}
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState st = this[animation];
			if (st == null) return null;
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation); else queued.Add(animation);
			return st;
		}
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
		public void Stop() { queued.Clear(); foreach (AnimationState s in States) StopState(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) StopState(s); }
		public void Rewind() { foreach (AnimationState s in States) s.time = 0; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
		public void Sample() { }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		static void StopState(AnimationState s) { s.enabled = false; s.rawTime = 0f; s.weight = 0f; s.playId++; }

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
				StopState(s);
				if (queued.Count > 0) { string next = queued[0]; queued.RemoveAt(0); Play(next); }
			}
		}

		// fires events with from <= time < to (or <= to when inclusive); false when the state was stopped or restarted meanwhile
		bool Fire(AnimationState s, float from, float to, bool inclusive, int id)
		{
			if (s.clip == null) return true;
			foreach (AnimationEvent e in s.clip.events)
			{
				if (e.time < from || e.time > to || (!inclusive && e.time >= to)) continue;
				e.animationState = s;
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
