/*
 * A UITweener component that counts a number up or down in a UI Text, showing it rounded to a
 * whole number followed by m_Postfix. The value is kept in currentNumber rather than parsed from
 * the text, so Begin starts from the last number this component set, zero at first.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Tween the text's number.
/// </summary>
[AddComponentMenu("NGUI/Tween/Tween Text number")]
public class TweenTextNumber : UITweener
{
	Text mText;
	public float from = 0;
	public float to;
	public string m_Postfix;

	void Awake()
	{
		mText = GetComponent<Text>();
    }

	float currentNumber;

	public float Number
	{
		get
		{
			return currentNumber;
		}

		set
		{
			currentNumber = value;
			if (mText != null)
			{
				mText.text = currentNumber.ToString ("0") + m_Postfix;
			}
		}
	}

	

	protected override void OnUpdate(float factor, bool isFinished)
	{
		Number = Mathf.Lerp(from, to, factor);
	}

	static public TweenTextNumber Begin (GameObject go, float duration, float number)
    {
		TweenTextNumber comp = UITweener.Begin<TweenTextNumber>(go, duration);
		comp.from = comp.Number;
		comp.to = number;

        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
		return comp;
	}
}
