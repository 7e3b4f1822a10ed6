/*
 * Contract for objects that take in and let go of Dragable items at a destination point, match
 * item tags, and can be switched active.
 */
using UnityEngine;

public interface IHolder
{
	bool Add(Dragable drg, Vector3 dstinationPoint);
	void Remove(Dragable drg);
	void Activate(Collider2D c, Dragable drg);
	void SetActive(bool active);
	bool CompareTag(ItemTag[] tags, string id, Collider2D collider = null);
	bool NeedOverlap();
	GameObject GetGameObject();
}
