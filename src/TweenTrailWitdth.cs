/*
 * A UITweener component that blends a TrailRenderer's start width between two values, through a
 * property named color. Each write also sets the end width to a tenth of the start, so reaching
 * 0.5 leaves the end width at 0.05. Without a trail, reads give 0.1 and writes do nothing.
 */
using UnityEngine;

/// <summary>
/// Tween the trail's width.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Trail width")]
public class TweenTrailWitdth : UITweener
{
	TrailRenderer mTrail;

	public float from;
	public float to;

	void Awake()
	{
		mTrail = GetComponent<TrailRenderer>();
	}



	public float color
	{
		get
		{
			if (mTrail != null) return mTrail.startWidth;
			return .1f;
		}
		set
		{
			if (mTrail != null) mTrail.startWidth = value;
			if (mTrail != null) mTrail.endWidth = value/10;

		}

	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color =  Mathf.Lerp (from, to, factor);
	}

	static public TweenTrailWitdth Begin (GameObject go, float duration, float start,float target)
	{
		TweenTrailWitdth comp = UITweener.Begin<TweenTrailWitdth>(go, duration);
		comp.from = start;
		comp.to = target;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
