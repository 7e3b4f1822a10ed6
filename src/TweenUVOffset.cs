/*
 * A UITweener component that scrolls a material's main texture offset along x between two values,
 * keeping y unchanged. Awake caches the renderer's sharedMaterial, so the change shows on every
 * renderer sharing that material. Begin takes the target before the start value.
 */
using UnityEngine;

/// <summary>
/// Tween the material's texture offset.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Color")]
public class TweenUVOffset : UITweener
{
	public float from = 0;
	public float to = 1;
	Material mMat;

	public float Offset
	{
			get
			{
				if (mMat != null)
                    return mMat.mainTextureOffset.x;
                return 0;
			}
			set
			{
				if (mMat != null)
                    mMat.mainTextureOffset = new Vector2(value, mMat.mainTextureOffset.y);
			}
	}
    
	void Awake()
	{
		// Needs a Renderer on this object; without one, reading sharedMaterial here throws.
		mMat = GetComponent<Renderer>().sharedMaterial;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
        Offset = Mathf.Lerp(from, to, factor);
    }
    
	static public TweenUVOffset Begin (GameObject go, float duration, float target, float start)
    {
		TweenUVOffset comp = UITweener.Begin<TweenUVOffset>(go, duration);
		comp.from = start;
		comp.to = target;

        if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
