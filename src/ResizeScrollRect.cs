using UnityEngine;

/// <summary>
/// Scale turns a world-space length into this object's UI units.
/// </summary>
public class ResizeScrollRect : MonoBehaviour
{
	public float Scale
	{
		get { return 1f / transform.lossyScale.y; }
	}
}
