/*
 * Tweens a MoveBanner's offset. Begin starts the tweener through UITweener.Begin, takes the
 * banner's current offset as the start and the given value as the end. OnUpdate then writes a
 * linear blend of the two for each factor.
 */
using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

public class TweenMoveBanner : UITweener
{
    public Vector2 from = Vector2.one;
    public Vector2 to = Vector2.one;

    MoveBanner mBanner;

    public MoveBanner cachedBanner { get { if (mBanner == null) mBanner = transform.GetComponent < MoveBanner > (); return mBanner; } }


    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector2 offset
    {
        get
        {
            return new Vector2(cachedBanner.offset.x, cachedBanner.offset.y);
        }
        set
        {
            cachedBanner.offset.x = value.x;
            cachedBanner.offset.y = value.y;
        }
    }

    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished) {
       
            // Example: at factor 0.25, going from (0,0) to (4,8) gives an offset of (1,2).
            cachedBanner.offset.x = from.x * (1f - factor) + to.x * factor;
            cachedBanner.offset.y = from.y * (1f - factor) + to.y * factor;
        }

    /// <summary>
    /// Start the tweening operation.
    /// </summary>
    static public TweenMoveBanner Begin(GameObject go, float duration, Vector2 end)
    {
        TweenMoveBanner comp = UITweener.Begin<TweenMoveBanner>(go, duration);
        comp.from = comp.offset;
        comp.to = end;
        return comp;
    }
}
