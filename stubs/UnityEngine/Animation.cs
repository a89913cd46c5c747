// Stand-in for Unity's engine (UnityEngine, Unity 4): legacy Animation, AnimationState, AnimationClip, AnimationEvent and AnimationCurve; plays clips for their length, fires their events and moves transforms along their position curves.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> evs = new List<AnimationEvent>();
		/// <summary>Seconds; settable here (the host gives clips their length). 1 by default.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationClip() { length = 1f; }
		public void AddEvent(AnimationEvent evt) { if (evt != null) evs.Add(evt); }
		internal AnimationEvent[] events { get { return evs.OrderBy(e => e.time).ToArray(); } }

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
		internal string name;
		internal AnimationClip clip;
		internal bool enabled;
		internal int playId;
		internal float rawTime;
		public float time { get { return rawTime; } set { rawTime = value; playId++; } }
		public float speed { get; set; }
		internal float length { get { return clip == null ? 0f : clip.length; } }
		internal AnimationState() { speed = 1f; }
	}

	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationClip> m_Clips = new List<AnimationClip>();
		[SerializeField] List<string> m_Names = new List<string>();
		[SerializeField] bool m_PlayAutomatically = true;
		List<AnimationState> states;

		/// <summary>No clip plays by itself here: none is the default clip.</summary>
		public bool playAutomatically { get { return m_PlayAutomatically; } set { m_PlayAutomatically = value; } }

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
		AnimationState NewState(AnimationClip c, string n) { return new AnimationState { clip = c, name = n }; }

		public AnimationState this[string name] { get { return States.FirstOrDefault(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			AnimationState old = this[newName];
			if (old != null) { old.clip = clip; int i = m_Names.IndexOf(newName); if (i >= 0) m_Clips[i] = clip; return; }
			States.Add(NewState(clip, newName));
			m_Clips.Add(clip); m_Names.Add(newName);
		}

		/// <summary>Plays the state by name and stops the others; a state already playing goes on without rewinding. False for an unknown name.</summary>
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState s in States)
				if (s != st && s.enabled) StopState(s);
			if (!st.enabled) { st.enabled = true; st.playId++; }
			return true;
		}
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		static void StopState(AnimationState s) { s.enabled = false; s.rawTime = 0f; s.playId++; }

		// one frame: advance playing states, fire the events whose time is crossed, wrap or stop at the end
		internal void Advance(float dt)
		{
			if (!enabledFlag) return;
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.enabled || s.speed <= 0f || dt <= 0f) continue;
				float len = s.length, old = s.rawTime, nt = old + dt * s.speed;
				int id = s.playId;
				if (s.clip != null && s.clip.wrapMode == WrapMode.Loop)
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

		// to each script on the object, as a clip asset's event does (the game's receivers take no parameters)
		void Send(AnimationEvent e)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Messages.Send(c, e.functionName);
		}
	}
}
