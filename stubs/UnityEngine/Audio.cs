// Stand-in for Unity's engine (UnityEngine, Unity 4): AudioSource and AudioClip as plain state; nothing is heard.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; settable here (1 by default).</summary>
		public float length { get; set; }
		public AudioClip() { length = 1f; }
	}

	/// <summary>Playing lasts the clip's length in unscaled time (forever with loop); PlayOneShot counts as playing too.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_PlayOnAwake = true;
		bool looping;
		float playEnd = float.NegativeInfinity;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		// as in Unity, it applies at once to a clip that is playing
		public bool loop { get { return m_Loop; } set { bool playing = isPlaying; m_Loop = value; if (playing) looping = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public bool isPlaying { get { return looping || Time.unscaledTime < playEnd; } }

		public void Play()
		{
			if (m_Clip == null) { looping = false; return; }
			looping = m_Loop;
			playEnd = Time.unscaledTime + m_Clip.length;
		}
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) return;
			playEnd = Math.Max(playEnd, Time.unscaledTime + clip.length);
		}
		public void Stop() { looping = false; playEnd = float.NegativeInfinity; }
	}
}
