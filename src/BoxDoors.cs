using UnityEngine;

/// <summary>
/// Washer doors: a release toggles them while active, showing the open or closed sprite.
/// </summary>
public class BoxDoors : MonoBehaviour, IClickable
{
	public event DoorsMoved OnDoorsOpen;
	public bool isOpen;
	public bool active = true;
	public Sprite m_OpenSprite;
	public Sprite m_ClosedSprite;

	public void Press(TouchInfo ti)
	{
	}

	public void ReleaseOutside(TouchInfo ti)
	{
	}

	public void Release(TouchInfo ti)
	{
		if (!active)
		{
			return;
		}
		isOpen = !isOpen;
		GetComponent<SpriteRenderer>().sprite = isOpen ? m_OpenSprite : m_ClosedSprite;
		if (isOpen && OnDoorsOpen != null)
		{
			OnDoorsOpen();
		}
	}
}
