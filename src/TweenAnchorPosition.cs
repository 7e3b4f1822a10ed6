using UnityEngine;

/// <summary>
/// Tween the object's anchored position.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Anchor Position")]
public class TweenAnchorPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    RectTransform mTrans;
    /// <summary>
    /// Requires a RectTransform on the same object.
    /// </summary>
    public RectTransform cachedTransform { get { if (mTrans == null) mTrans = transform.GetComponent<RectTransform>(); return mTrans; } }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector3 position { get { return cachedTransform.anchoredPosition3D; } set { cachedTransform.anchoredPosition3D = value; } }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) 
    {
        // Positions are relative to the RectTransform anchors.
        cachedTransform.anchoredPosition3D = from * (1f - factor) + to * factor; }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>

    static public TweenAnchorPosition Begin(GameObject go, float duration, Vector3 start, Vector3 end, float delay)
    {
        TweenAnchorPosition comp = UITweener.Begin<TweenAnchorPosition>(go, duration);
        // Takes an explicit start instead of the current position, and delay holds the tween
        // before it moves.
        comp.from = start;
        comp.to = end;
        comp.delay = delay;
        return comp;
    }
}
