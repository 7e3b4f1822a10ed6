/*
 * Clean replaces the sprite on this object's SpriteRenderer with m_CleanSprite.
 */
using UnityEngine;

public class Towel : MonoBehaviour
{
	public Sprite m_CleanSprite;

	public void Clean()
	{
		GetComponent<SpriteRenderer>().sprite = m_CleanSprite;
	}
}
