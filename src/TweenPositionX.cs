/*
 * A UITweener component that moves a GameObject's world x position between two values while
 * keeping its y and z. Begin obtains the component through UITweener.Begin, sets the range and
 * easing method, and wraps the finish callback so the TweenPositionX on the object is destroyed
 * after that callback runs. A non-positive duration samples the end point at once and disables the
 * component.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

[AddComponentMenu("NGUI/Tween/PositionX")]
public class TweenPositionX : UITweener
{
	public float from;
	public float to;

	Transform mTrans;

	/// <summary>
	/// Cached version of the 'transform'. Kept for backwards compatibility.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }


	/// <summary>
	/// Tween's current value.
	/// </summary>

	public float positiony
	{
		get { return cachedTransform.position.y; }
		set { cachedTransform.position = new Vector3(cachedTransform.position.x, value, cachedTransform.position.z); }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Linear blend by factor: from 0, to 10 and factor 0.25 give x = 0*0.75 + 10*0.25 = 2.5.
		cachedTransform.position = new Vector3(from * (1f - factor) + to * factor, cachedTransform.position.y, cachedTransform.position.z);
	}


	static public TweenPositionX Begin (GameObject go, float duration, float from, float to, bool destroyafter, Method method, UITweener.OnFinished finished)
    {
		TweenPositionX comp  = UITweener.Begin<TweenPositionX>(go, duration);

		comp.from = from;
		comp.to = to;
		comp.method = method;
		comp.onFinished = delegate() {
			if (finished!=null) finished();
				Destroy(go.GetComponent<TweenPositionX>());
		};




		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

}
