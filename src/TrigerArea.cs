using UnityEngine;

/// <summary>
/// Area that reacts to the id of an item dragged over it.
/// </summary>
public abstract class TrigerArea : MonoBehaviour
{
	public abstract void Activate(string id);
}
