using UnityEngine;

/// <summary>
/// Plain script; the sprites shown follow the flag set through InHand.
/// </summary>
public class Book : MonoBehaviour {

	public SpriteRenderer standing;
	public SpriteRenderer open;
	public bool isStanding = true;
	public AudioClip BookInHand;

	// Use this for initialization
	void Start () {
		// isStanding starts true, so this call always runs and shows the standing sprite with no
		// sound.
		InHand (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Acts only on a change, so repeated calls never replay the sound.
	/// </summary>
	public void InHand(bool value){
		if(isStanding != value){
			isStanding = value;
			standing.enabled = !value;
			open.enabled = value;
			if(value){
				Moving.PlaySound(BookInHand,1);
			}
		}
	}
}
