/*
 * CloseWindows deactivates every object in m_Windows, whether it was open or not.
 */
using UnityEngine;

public class StartScene : MonoBehaviour
{
	public GameObject[] m_Windows;

	public void CloseWindows()
	{
		foreach (GameObject window in m_Windows)
		{
			window.SetActive(false);
		}
	}
}
