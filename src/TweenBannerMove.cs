using UnityEngine;

/// <summary>
/// Tween the banner's offset.
/// </summary>

[AddComponentMenu("NGUI/Tween/Tween Banner move")]
public class TweenBannerMove : UITweener
{
    public Vector2 from = Vector2.one;
    public Vector2 to = Vector2.one;

    MoveBanner mBanner;

    /// <summary>
    /// Requires a MoveBanner component on the same object.
    /// </summary>
    public MoveBanner cachedBanner { get { if (mBanner == null) mBanner = transform.GetComponent < MoveBanner > (); return mBanner; } }


    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector2 offset
    {
        get
        {
            return cachedBanner.offset;
        }
        set
        {
            cachedBanner.offset = value;
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) {

        // The whole offset is replaced each frame.
        cachedBanner.offset = from * (1f - factor) + to * factor;
    }

    /// <summary>
    /// Start tweening the banner's offset.
    /// </summary>
    static public TweenBannerMove Begin(GameObject go, float duration, Vector2 end)
    {
        TweenBannerMove comp = UITweener.Begin<TweenBannerMove>(go, duration);
        // Starting from the current offset lets an interrupted move continue smoothly.
        comp.from = comp.offset;
        comp.to = end;
        return comp;
    }
}
