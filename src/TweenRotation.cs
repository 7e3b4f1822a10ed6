/*
 * A UITweener component that turns a transform's local rotation from one set of Euler angles to
 * another. Both Begin overloads start from the current local rotation read back as Euler angles;
 * one takes the target as a Quaternion and converts it, the other takes Euler angles directly. A
 * zero or negative duration samples the end point at once and disables the component.
 */
using UnityEngine;

/// <summary>
/// Tween the object's rotation.
/// </summary>

[AddComponentMenu("NGUI/Tween/Rotation")]
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Cached version of the 'transform'. Kept for backwards compatibility.
	/// </summary>

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }


	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Quaternion rotation
	{
		get { return cachedTransform.localRotation; }
		set { cachedTransform.localRotation = value; }
	}

	protected override void OnUpdate (float factor, bool isFinished)
	{
		// Blends as quaternions rather than as raw angle vectors; factor 0 gives from and factor 1
		// gives to.
		cachedTransform.localRotation = Quaternion.Slerp (Quaternion.Euler (from), Quaternion.Euler (to), factor);
	}

	static public TweenRotation Begin (GameObject go, float duration, Quaternion rot)
    {
		TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);

		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;

        if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	static public TweenRotation Begin (GameObject go, float duration, Vector3 rot)
    {
		TweenRotation comp  = UITweener.Begin<TweenRotation>(go, duration);

		comp.from = comp.rotation.eulerAngles;
		comp.to = rot;

        if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}



}
