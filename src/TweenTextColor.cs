/*
 * A UITweener component that blends the colour of a UI Text, an Image, or both on the same object.
 * Awake caches both; writes go to whichever exist, while reads prefer the Image, so with both
 * present Begin starts from the Image's colour and both then share it. Without either, reads give
 * black and writes do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Tween the object's color.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Color")]
public class TweenTextColor : UITweener
{
	Text mText;
    Image mImage;
	public Color from = Color.white;
	public Color to = Color.white;

    public Color color
	{
			get
			{
				if (mImage != null) return mImage.color;
                if (mText != null) return mText.color;
                return Color.black;
			}
			set
			{
				if (mText != null) mText.color = value;
                if (mImage != null) mImage.color = value;

			}

	}


	void Awake()
	{
		mText = GetComponent<Text>();
        mImage = GetComponent<Image>();
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp (from, to, factor);
	}

	static public TweenTextColor Begin (GameObject go, float duration, Color color)
    {
		TweenTextColor comp = UITweener.Begin<TweenTextColor>(go, duration);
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
