using UnityEngine;

/// <summary>
/// The character root, next to its Dragable. Laid down it sleeps until it is picked up again.
/// </summary>
public class Character : MonoBehaviour
{
	public bool isTakingItems = true;
	public bool disableSounds;
	bool m_Sleeping;

	Mouth m_Mouth;
	EyeCovers m_EyeCovers;

	void Start()
	{
		m_Mouth = GetComponentInChildren<Mouth>();
		m_EyeCovers = GetComponentInChildren<EyeCovers>();
	}

	/// <summary>
	/// The bed has already turned it -90 degrees for the left side and 90 for the right.
	/// </summary>
	public void LayDown(bool leftSide)
	{
		m_Sleeping = true;
		m_Mouth.Sleep();
	}

	public void SetActive(bool value)
	{
		GetComponent<Dragable>().active = value;
	}

	/// <summary>
	/// Sent by Dragable on pick up (true) and release (false); a pick up wakes a sleeping character.
	/// </summary>
	void InHand(bool value)
	{
		if (!value || !m_Sleeping)
		{
			return;
		}
		m_Sleeping = false;
		isTakingItems = true;
		m_EyeCovers.Sleep(false);
		m_Mouth.GotoNeutral();
		transform.rotation = Quaternion.identity;
	}
}
