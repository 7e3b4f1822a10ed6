/*
 * Extension that wraps a whole Texture2D in a sprite pivoted at its centre.
 */
using UnityEngine;

public static class SA_Gameobject {

	public static Sprite ToSprite(this Texture2D texture) {
		return Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
