/*
 * Tweens a transform's world position from an explicit start to an end point. Each Begin overload
 * starts the tweener through UITweener.Begin and sets from and to. The longer overloads also set
 * the finish callback and the easing method, and the last one adds a start delay. When duration is
 * zero or less, each overload samples the tween at its end at once and disables the component.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Position")]
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

	Transform mTrans;
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector3 position { get { return cachedTransform.position; } set { cachedTransform.position = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { cachedTransform.position = from * (1f - factor) + to * factor; }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos,Vector3 from)
    {
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		// Argument order matters here: pos is the end point and the from parameter is the start.
		comp.from = from;
		comp.to = pos;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Start the tweening operation with a specified callback.
    /// </summary>

	static public TweenPosition Begin (GameObject go, float duration, Vector3 pos,Vector3 from, UITweener.OnFinished del, UITweener.Method method)
    {
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = from;
		comp.to = pos;
        comp.onFinished = del;
        comp.method = method;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

	/// <summary>
	/// Differs from the previous overload only by delay, which comes before duration in the
	/// argument list.
	/// </summary>
	static public TweenPosition Begin (GameObject go,float delay, float duration, Vector3 pos,Vector3 from, UITweener.OnFinished del,UITweener.Method method)
    {
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.delay = delay;

		comp.from = from;
        comp.to = pos;
        comp.onFinished = del;
        comp.method = method;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
