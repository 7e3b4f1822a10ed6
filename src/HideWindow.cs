/*
 * Slides this object to endPosition over one second with iTween when Hide is called.
 */
using UnityEngine;

public class HideWindow : MonoBehaviour {

	public Vector3 endPosition = new Vector3();

	public string ReturnTrackScreen;

	// Use this for initialization
	void Start () {
	
	}
	
	public void Hide () {
		print("hide");
		iTween.MoveTo (gameObject, endPosition, 1.0f);
	}
}
