using UnityEngine;

public class BodyArea : TrigerArea {
	public Mouth mouth; // burnos objektas
	// Use this for initialization
	void Start () {
		// Searches the children of the parent, so the Mouth may sit on a sibling.
		mouth = transform.parent.GetComponentInChildren<Mouth>(); // susirandam burnos objektą
	}
	
	/// <summary>
	/// Only the "fenas" id picks the other loop.
	/// </summary>
	public override void Activate (string id) {
		if (id == "fenas") {
			mouth.juokiasiUzsimerkusiFenasLoop ();
		} else {
			mouth.juokiasiUzsimerkusiLoop ();
		}
	}
	
}//classBodyAreaEnd
