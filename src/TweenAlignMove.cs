using UnityEngine;

/// <summary>
/// Tween the object's align padding.
/// </summary>

public class TweenAlignMove : UITweener
{
    public Vector2 from = Vector2.one;
    public Vector2 to = Vector2.one;

    Align mBanner;

    /// <summary>
    /// Requires an Align component on the same object.
    /// </summary>
    public Align cachedBanner { get { if (mBanner == null) mBanner = transform.GetComponent<Align>(); return mBanner; } }


    /// <summary>
    /// Tween's current value.
    /// </summary>

    public Vector2 offset
    {
        get
        {
            return new Vector2(cachedBanner.padding_x,cachedBanner.padding_y);
        }
        set
        {
            cachedBanner.padding_x = value.x;
            cachedBanner.padding_y = value.y;
        }
    }


    /// <summary>
    /// Tween the value.
    /// </summary>

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // This is a linear blend: for example, with from.x 0 and to.x 100, a factor of 0.25 gives
        // 25.
        cachedBanner.padding_x = from.x * (1f - factor) + to.x * factor;
        cachedBanner.padding_y = from.y * (1f - factor) + to.y * factor;

        // Resize runs after each padding change so the object repositions every frame.
        cachedBanner.Resize();
    }

    /// <summary>
    /// Start tweening the game object's align padding.
    /// </summary>
    static public TweenAlignMove Begin(GameObject go, float duration, Vector2 end)
    {
        // Starting from the current padding lets an interrupted slide continue from where it
        // stopped.
        TweenAlignMove comp = UITweener.Begin<TweenAlignMove>(go, duration);
        comp.from = comp.offset;
        comp.to = end;
        return comp;
    }
}
