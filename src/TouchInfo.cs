/*
 * Holds the screen-pixel pointer position that Touch passes to each IClickable.
 */
using UnityEngine;

public class TouchInfo
{
	public Vector3 position; // screen position

	public TouchInfo(Vector3 position)
	{
		this.position = position;
	}
}
