/*
 * Contract for pointer handlers: down, drag, up, over and exit, each receiving the input position.
 */
using UnityEngine;

public interface TouchableInterface
{
	void MouseDown(Vector3 InputPosition);
	void MouseDrag(Vector3 InputPosition);
	void MouseUp(Vector3 InputPosition);
	void MouseOver(Vector3 InputPosition);
	void MouseExit(Vector3 InputPosition);
}
