/*
 * Close hides the window assigned to m_Window without destroying it.
 */
using UnityEngine;

public class SetupScene : MonoBehaviour
{
	public GameObject m_Window;

	public void Close()
	{
		m_Window.SetActive(false);
	}
}
