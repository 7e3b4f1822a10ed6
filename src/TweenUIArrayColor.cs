/*
 * A UITweener component that applies one blended colour to every Image in mImage, skipping null
 * entries. The array defaults to a single null slot; reads take the first Image's colour, giving
 * black when the array is empty or its first slot is null, and Begin uses that as the start
 * colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Tween the object's color.
/// </summary>
[AddComponentMenu("NGUI/Tween/Array Color")]
public class TweenUIArrayColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	public Image[] mImage = new Image[1];

	public Color color
	{
			get
			{
				if (mImage.Length>0 && mImage[0] != null) return mImage[0].color;
                return Color.black;
			}
			set
			{
				for (int i = 0;i<mImage.Length;i++)
				{
					if (mImage[i] != null)
						mImage[i].color = value;
				}
			}

	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp (from, to, factor);
	}

	static public TweenUIArrayColor Begin (GameObject go, float duration, Color color)
    {
		TweenUIArrayColor comp = UITweener.Begin<TweenUIArrayColor>(go, duration);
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
