/*
 * Contract for objects that move and can be given a new floor rectangle.
 */
using UnityEngine;

public interface IMoveable
{
	void Move();
	void SetFloor(Rect newFloor);
}
