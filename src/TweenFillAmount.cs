using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tween the object's fill amount.
/// </summary>

[AddComponentMenu("NGUI/Tween/Fill Amount")]
public class TweenFillAmount : UITweener
{
    public float from;
    public float to = 1f;

    Image mImage;
	/// <summary>
	/// Without an Image, fillAmount reads 0 and writes are ignored.
	/// </summary>
	void Awake() { mImage = GetComponent<Image>(); }

    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float fillAmount
    {
		get  { return mImage != null ? mImage.fillAmount : 0f; }
		set { if (mImage != null) mImage.fillAmount = value; }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) { fillAmount = Mathf.Lerp(from, to, factor); }

    /// <summary>
    /// Start tweening the game object's fill amount.
    /// </summary>

    static public TweenFillAmount Begin (GameObject go, float duration, float fill)
    {
        // Starts from the current fill. For example, a fill of 0.2 tweened to 1 is 0.6 at the
        // halfway point.
        TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
		comp.from = comp.fillAmount;
        comp.to = fill;

        // A duration of 0 or less jumps straight to the end value and disables the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Start tweening the game object's fill amount.
    /// </summary>

    static public TweenFillAmount Begin(GameObject go, float duration, float fill,float delay)
    {
        TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
        comp.from = comp.fillAmount;
        comp.to = fill;
        comp.delay = delay;

        // The jump happens even when a delay is set.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    /// <summary>
    /// Start tweening the game object's fill amount.
    /// </summary>

    static public TweenFillAmount Begin(GameObject go, float duration, float start, float fill,float delay)
    {
        TweenFillAmount comp = UITweener.Begin<TweenFillAmount>(go, duration);
        // Takes an explicit start rather than the current fill, and has no zero-duration jump.
        comp.from = start;
        comp.to = fill;
        comp.delay = delay;
        return comp;
    }
}
