/*
 * A UITweener component that blends a SpriteRenderer's colour linearly between two colours. Awake
 * caches the renderer; without one, writes are ignored and reads return black.
 */
using UnityEngine;

/// <summary>
/// Tween the object's color.
/// </summary>

public class TweenSpriteColor : UITweener
{
	
	SpriteRenderer mRenderer;

	public Color from = Color.white;
	public Color to = Color.white;


    public Color color
	{
			get
			{
				if (mRenderer != null) return mRenderer.color;
                return Color.black;
			}
			set
			{
				if (mRenderer != null)
					mRenderer.color = value;

			}

	}


	void Awake()
	{
		
		mRenderer = GetComponent<SpriteRenderer>();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp (from, to, factor);
	}

	static public TweenSpriteColor Begin (GameObject go, float duration, Color color)
    {
		TweenSpriteColor comp = UITweener.Begin<TweenSpriteColor>(go, duration);
		// The start colour is read through the cached renderer, so it depends on Awake having run
		// first; otherwise it is black.
		comp.from = comp.color;
		comp.to = color;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
		return comp;
	}

}
