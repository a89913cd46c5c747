// Stand-in for Daikon Forge GUI: the tweens (dfTweenPlayableBase, dfTweenFloat, dfTweenVector3) on the control of their GameObject; linear, run each frame on Time.deltaTime.
using UnityEngine;

public abstract class dfTweenPlayableBase : MonoBehaviour
{
}

// The value code the two tweens share: from StartValue to EndValue over Length seconds, once.
public abstract class Tween<T> : dfTweenPlayableBase
{
	public T startValue;
	public T endValue;
	public float length = 1f;              // seconds

	bool playing;
	float elapsed;

	public event TweenNotification TweenCompleted;

	protected abstract T Lerp(T a, T b, float t);
	// Sets the value on the control (the member the library's tween targets by default).
	protected abstract void Apply(dfControl control, T value);

	public T StartValue { get { return startValue; } set { startValue = value; } }
	public T EndValue { get { return endValue; } set { endValue = value; } }
	public float Length { get { return length; } set { length = value; } }
	public bool IsPlaying { get { return playing; } }

	public void Play()
	{
		elapsed = 0f;
		playing = true;
		Apply(startValue);
	}

	public void Stop()
	{
		playing = false;
	}

	// Public so the engine's message lookup finds it on every subclass.
	public void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		float t = length <= 0f ? 1f : Mathf.Clamp01(elapsed / length);
		Apply(t < 1f ? Lerp(startValue, endValue, t) : endValue);
		if (t < 1f) return;
		playing = false;
		if (TweenCompleted != null) TweenCompleted(this);
	}

	void Apply(T value)
	{
		dfControl c = GetComponent<dfControl>();
		if (c != null) Apply(c, value);
	}
}

public class dfTweenFloat : Tween<float>
{
	protected override float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	protected override void Apply(dfControl control, float value) { control.Opacity = value; }
}

public class dfTweenVector3 : Tween<Vector3>
{
	protected override Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
	protected override void Apply(dfControl control, Vector3 value) { control.Position = value; }
}
