// Stand-in for Unity's engine (UnityEngine, Unity 4): AudioSource, AudioClip and AudioListener as plain state; nothing is heard.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds; settable here (1 by default).</summary>
		public float length { get; set; }
		public int samples { get { return (int)(length * frequency); } }
		public int channels { get; set; }
		public int frequency { get; set; }
		public bool isReadyToPlay { get { return true; } }
		public AudioClip() { length = 1f; channels = 2; frequency = 44100; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	/// <summary>Playing lasts the clip's length in unscaled time (forever with loop); PlayOneShot counts as playing too.</summary>
	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] float m_MinDistance = 1f;
		[SerializeField] float m_MaxDistance = 500f;
		[SerializeField] int m_Priority = 128;
		[SerializeField] bool m_IgnoreListenerVolume;
		[SerializeField] AudioRolloffMode m_RolloffMode;
		[SerializeField] float m_PanLevel = 1f;
		bool looping, paused;
		float playEnd = float.NegativeInfinity, playStart;

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public float minDistance { get { return m_MinDistance; } set { m_MinDistance = value; } }
		public float maxDistance { get { return m_MaxDistance; } set { m_MaxDistance = value; } }
		public int priority { get { return m_Priority; } set { m_Priority = value; } }
		public bool ignoreListenerVolume { get { return m_IgnoreListenerVolume; } set { m_IgnoreListenerVolume = value; } }
		public AudioRolloffMode rolloffMode { get { return m_RolloffMode; } set { m_RolloffMode = value; } }
		public float panLevel { get { return m_PanLevel; } set { m_PanLevel = value; } }
		public float time { get { return isPlaying ? Time.unscaledTime - playStart : 0f; } set { } }
		public bool isPlaying { get { return !paused && (looping || Time.unscaledTime < playEnd); } }

		float Len(AudioClip c) { return c == null ? 0f : c.length / Math.Max(0.01f, Math.Abs(m_Pitch)); }
		public void Play()
		{
			paused = false;
			if (m_Clip == null) { looping = false; return; }
			playStart = Time.unscaledTime;
			looping = m_Loop;
			playEnd = Time.unscaledTime + Len(m_Clip);
		}
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			if (!isPlaying) playStart = Time.unscaledTime;
			playEnd = Math.Max(playEnd, Time.unscaledTime + Len(clip));
		}
		public void Stop() { looping = false; paused = false; playEnd = float.NegativeInfinity; }
		public void Pause() { paused = true; }
		public void UnPause() { paused = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		static float vol = 1f;
		public static float volume { get { return vol; } set { vol = value; } }
		public static bool pause { get; set; }
	}
}
