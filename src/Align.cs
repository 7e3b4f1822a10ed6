using UnityEngine;

/// <summary>
/// Keeps the object at a corner of the main camera's view, inset by the padding in world units.
/// </summary>
public class Align : MonoBehaviour
{
	public float padding_x;
	public float padding_y;
	public bool m_Left = true;
	public bool m_Top = true;

	public void Resize()
	{
		Camera cam = Camera.main;
		Vector3 corner = cam.ScreenToWorldPoint(new Vector3(m_Left ? 0 : Screen.width, m_Top ? Screen.height : 0, 0));
		corner.x += m_Left ? padding_x : -padding_x;
		corner.y += m_Top ? -padding_y : padding_y;
		corner.z = transform.position.z;
		transform.position = corner;
	}
}
