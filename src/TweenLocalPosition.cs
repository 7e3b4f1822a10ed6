using UnityEngine;

/// <summary>
/// Tween the object's local position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Local Position")]
public class TweenLocalPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

	Transform mTrans;
	/// <summary>
	/// Local position is relative to the parent, not the world.
	/// </summary>
	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector3 position { get { return cachedTransform.localPosition; } set { cachedTransform.localPosition = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

	protected override void OnUpdate (float factor, bool isFinished)  { cachedTransform.localPosition = from * (1f - factor) + to * factor; }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

	static public TweenLocalPosition Begin (GameObject go, float duration, Vector3 pos)
    {
		TweenLocalPosition comp = UITweener.Begin<TweenLocalPosition>(go, duration);
        // Starts from the current local position.
        comp.from = comp.position;
        comp.to = pos;

        // A duration of 0 or less places the object at once and disables the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
