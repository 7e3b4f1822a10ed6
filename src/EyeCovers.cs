using UnityEngine;

/// <summary>
/// The closed lids over the eyes. While sleeping they stay closed.
/// </summary>
public class EyeCovers : MonoBehaviour
{
	public GameObject m_ClosedLids;
	public bool isSleeping;

	public void Close()
	{
		m_ClosedLids.SetActive(true);
	}

	public void Open()
	{
		if (!isSleeping)
		{
			m_ClosedLids.SetActive(false);
		}
	}

	public void Sleep(bool value)
	{
		isSleeping = value;
		if (value)
		{
			Close();
		}
		else
		{
			Open();
		}
	}
}
