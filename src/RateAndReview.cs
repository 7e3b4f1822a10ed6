/*
 * Tracks a group of rating windows: isShowing reports whether any of them is open, and
 * CloseWindows hides them all.
 */
using UnityEngine;

public class RateAndReview : MonoBehaviour
{
	public GameObject[] m_Windows;

	public bool isShowing()
	{
		foreach (GameObject window in m_Windows)
		{
			if (window.activeSelf)
			{
				return true;
			}
		}
		return false;
	}

	public void CloseWindows()
	{
		foreach (GameObject window in m_Windows)
		{
			window.SetActive(false);
		}
	}
}
