// Stand-in for Daikon Forge GUI: the tweens (dfTweenPlayableBase, dfTweenFloat, dfTweenVector3) and their target; linear, run each frame on Time.deltaTime.
using System.Reflection;
using UnityEngine;

public enum dfTweenLoopType { Once, Loop, PingPong }

// A property or field of a component, set by name.
public class dfComponentMemberInfo
{
	public Component Component;
	public string MemberName;

	public void SetValue(object value)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		PropertyInfo p = Component.GetType().GetProperty(MemberName, flags);
		if (p != null) { p.SetValue(Component, value, null); return; }
		FieldInfo f = Component.GetType().GetField(MemberName, flags);
		if (f != null) f.SetValue(Component, value);
		else Debug.LogWarning("dfTween: " + Component.GetType().Name + " has no member " + MemberName);
	}
}

public abstract class dfTweenPlayableBase : MonoBehaviour
{
	public abstract bool IsPlaying { get; }
	public abstract void Play();
	public abstract void Stop();
	public abstract void Reset();
}

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public dfComponentMemberInfo target;   // null: the control on this GameObject, member DefaultMember
	public T startValue;
	public T endValue;
	public float length = 1f;              // seconds
	public dfTweenLoopType loopType;
	public bool autoRun;

	bool playing;
	bool reverse;
	float elapsed;

	public event TweenNotification TweenCompleted;

	protected abstract string DefaultMember { get; }
	protected abstract T Lerp(T a, T b, float t);

	public dfComponentMemberInfo Target { get { return target; } set { target = value; } }
	public T StartValue { get { return startValue; } set { startValue = value; } }
	public T EndValue { get { return endValue; } set { endValue = value; } }
	public float Length { get { return length; } set { length = value; } }
	public override bool IsPlaying { get { return playing; } }

	public override void Play()
	{
		elapsed = 0f;
		reverse = false;
		playing = true;
		Apply(startValue);
	}

	public override void Stop()
	{
		if (!playing) return;
		playing = false;
	}

	public override void Reset()
	{
		playing = false;
		elapsed = 0f;
		reverse = false;
		Apply(startValue);
	}

	// Public so the engine's message lookup finds them on every subclass.
	public void Start()
	{
		if (autoRun && !playing) Play();
	}

	public void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		float t = length <= 0f ? 1f : Mathf.Clamp01(elapsed / length);
		Apply(reverse ? Lerp(endValue, startValue, t) : Lerp(startValue, endValue, t));
		if (t < 1f) return;
		switch (loopType)
		{
			case dfTweenLoopType.Loop:
				elapsed = length > 0f ? elapsed - length : 0f;
				break;
			case dfTweenLoopType.PingPong:
				elapsed = length > 0f ? elapsed - length : 0f;
				reverse = !reverse;
				break;
			default:
				playing = false;
				Apply(endValue);
				if (TweenCompleted != null) TweenCompleted(this);
				break;
		}
	}

	void Apply(T value)
	{
		dfComponentMemberInfo t = target;
		if (t == null || t.Component == null || string.IsNullOrEmpty(t.MemberName))
		{
			dfControl c = GetComponent<dfControl>();
			if (c == null) return;
			t = new dfComponentMemberInfo { Component = c, MemberName = DefaultMember };
		}
		t.SetValue(value);
	}
}

public class dfTweenFloat : dfTweenComponent<float>
{
	protected override string DefaultMember { get { return "Opacity"; } }
	protected override float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}

public class dfTweenVector3 : dfTweenComponent<Vector3>
{
	protected override string DefaultMember { get { return "Position"; } }
	protected override Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}
