using UnityEngine;

public delegate void ButtonEvent(TouchInfo ti);

/// <summary>
/// Touch button: raises OnRelease on a release over it while isActive.
/// </summary>
public class Button : MonoBehaviour, IClickable
{
	public bool isActive = true;
	public event ButtonEvent OnRelease;

	public void Press(TouchInfo ti)
	{
	}

	public void Release(TouchInfo ti)
	{
		if (isActive && OnRelease != null)
		{
			OnRelease(ti);
		}
	}

	public void ReleaseOutside(TouchInfo ti)
	{
	}
}
