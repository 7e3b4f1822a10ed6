using UnityEngine;

/// <summary>
/// Passes the engine's mouse events on to the TouchableInterface and IClickable components of
/// this object.
/// </summary>
public class Touch : MonoBehaviour
{
	bool released;
	bool releasedOver;

	protected void OnMouseDown()
	{
		Vector3 p = Input.mousePosition;
		foreach (TouchableInterface t in GetComponents<TouchableInterface>())
		{
			t.MouseDown(p);
		}
		TouchInfo ti = new TouchInfo(p);
		foreach (IClickable c in GetComponents<IClickable>())
		{
			c.Press(ti);
		}
	}

	protected void OnMouseDrag()
	{
		Vector3 p = Input.mousePosition;
		foreach (TouchableInterface t in GetComponents<TouchableInterface>())
		{
			t.MouseDrag(p);
		}
	}

	protected void OnMouseUp()
	{
		Vector3 p = Input.mousePosition;
		foreach (TouchableInterface t in GetComponents<TouchableInterface>())
		{
			t.MouseUp(p);
		}
		released = true;
	}

	protected void OnMouseUpAsButton()
	{
		releasedOver = true;
		TouchInfo ti = new TouchInfo(Input.mousePosition);
		foreach (IClickable c in GetComponents<IClickable>())
		{
			c.Release(ti);
		}
	}

	protected void OnMouseEnter()
	{
		Vector3 p = Input.mousePosition;
		foreach (TouchableInterface t in GetComponents<TouchableInterface>())
		{
			t.MouseOver(p);
		}
	}

	protected void OnMouseExit()
	{
		Vector3 p = Input.mousePosition;
		foreach (TouchableInterface t in GetComponents<TouchableInterface>())
		{
			t.MouseExit(p);
		}
	}

	// OnMouseUp and OnMouseUpAsButton arrive in the same frame, so a release that was not over
	// this object is known here.
	protected void LateUpdate()
	{
		if (released && !releasedOver)
		{
			TouchInfo ti = new TouchInfo(Input.mousePosition);
			foreach (IClickable c in GetComponents<IClickable>())
			{
				c.ReleaseOutside(ti);
			}
		}
		released = false;
		releasedOver = false;
	}
}
