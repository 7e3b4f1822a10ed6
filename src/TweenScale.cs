/*
 * A UITweener component that blends a transform's local scale linearly between two vectors. The
 * first Begin overload sets both ends plus a delay and an easing method, BounceIn unless one is
 * given; the other two start from the object's current local scale, and the last also sets the
 * finish callback.
 */
using UnityEngine;

/// <summary>
/// Tween the object's scale.
/// </summary>

[AddComponentMenu("NGUI/Tween/Scale")]
public class TweenScale : UITweener
{
	
	/// <summary>
	/// Both ends default to unit scale, so an unconfigured tween holds the scale at (1,1,1).
	/// </summary>
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	Transform mTrans;

	/// <summary>
	/// Cached version of the 'transform'. Kept for backwards compatibility.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }


	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 scale
	{
		get { return cachedTransform.localScale; }
		set { cachedTransform.localScale = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// From (1,1,1) to (2,2,2) at factor 0.5 gives (1.5,1.5,1.5).
		cachedTransform.localScale = from * (1f - factor) + to * factor;
	}

	static public TweenScale Begin (GameObject go, float duration, Vector3 start, Vector3 end, float delay, UITweener.Method method = Method.BounceIn)
    {
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = start;
		comp.to = end;
		comp.delay = delay;
		comp.method = method;

		return comp;
	}

	static public TweenScale Begin (GameObject go,float duration,Vector3 end)
    {
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = end;
		return comp;
	}



	static public TweenScale Begin(GameObject go, float duration, Vector3 end,UITweener.OnFinished del)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = end;
		// This assignment replaces any callback already held rather than adding to it.
		comp.onFinished = del;
		return comp;
	}
}
