// Stand-in for NGUI's UITweener tween base class; not its code.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut, EaseInOut, BounceIn }
	public delegate void OnFinished();

	public Method method = Method.Linear;
	public float delay;
	public float duration = 1f;
	public OnFinished onFinished;

	float factor, waited;
	bool forward = true;

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.forward = true;
		comp.Reset();
		comp.duration = duration;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	public void Reset()
	{
		factor = forward ? 0f : 1f;
		waited = 0f;
	}

	public void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	void OnEnable() { Reset(); }

	/// <summary>
	/// Every tween here plays once and then stops, whereas NGUI's UITweener can also loop or
	/// ping-pong, depending on its style setting.
	/// </summary>
	void Update()
	{
		if (waited < delay) { waited += Time.deltaTime; return; }
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		bool finished = forward ? factor >= 1f : factor <= 0f;
		Sample(factor, finished);
		if (!finished) return;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	public void Sample(float factor, bool isFinished)
	{
		float t = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseOut: t = Mathf.Sin(0.5f * Mathf.PI * t); break;
			case Method.EaseInOut: t = t - Mathf.Sin(2f * Mathf.PI * t) / (2f * Mathf.PI); break;
			case Method.BounceIn: t = 1f - Bounce(1f - t); break;
		}
		OnUpdate(t, isFinished);
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
