using UnityEngine;

/// <summary>
/// This script resets all tweens on the object when it is disabled
/// </summary>

public class ResetTween : MonoBehaviour
{
	void OnDisable()
	{
		UITweener[] tweens = GetComponents<UITweener>();

		// Rewinding and then re-enabling makes the tweens play from the start when the object is
		// enabled again.
		for (int i = 0; i < tweens.Length; i++)
		{
			tweens[i].Reset();
			tweens[i].enabled = true;
		}
	}
}
