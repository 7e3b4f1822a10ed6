/*
 * A UITweener component that blends a float between two values and writes it to the "_Alpha"
 * property of the renderer's material. The material is fetched on first access through
 * Renderer.material, which gives this renderer its own material instance. Begin sets the range,
 * wraps the finish callback so the TweenSpriteFill on the object is destroyed after it, and
 * samples the end point at once for a non-positive duration.
 */
using UnityEngine;

/// <summary>
/// Tween the material's fill.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween sprite fill")]
public class TweenSpriteFill : UITweener
{
    public float from;
    public float to;

    Material mMat;

    /// <summary>
    /// Cached version of the renderer's material.
    /// </summary>

    public Material cachedTransform { get { if (mMat == null) mMat = transform.GetComponent<Renderer>().material; return mMat; } }


    /// <summary>
    /// Tween's current value.
    /// </summary>

    public float Fill
    {
       
        get { return cachedTransform.GetFloat("_Alpha"); }
        set {  cachedTransform.SetFloat("_Alpha",value);}
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // From 1 to 0 at factor 0.25 gives 0.75.
        Fill = from * (1f - factor) + to * factor;
    }

    static public TweenSpriteFill Begin(GameObject go, float duration, float from, float to, UITweener.OnFinished finished)
    {
        TweenSpriteFill comp = UITweener.Begin<TweenSpriteFill>(go, duration);

        comp.from = from;
        comp.to = to;
        comp.onFinished = delegate ()
        {
            if (finished != null) finished();
            Destroy(go.GetComponent<TweenSpriteFill>());
        };


        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

}
