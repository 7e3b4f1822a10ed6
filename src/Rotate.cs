using UnityEngine;

public class Rotate : MonoBehaviour {

	Vector3 angle;

	void Start(){
		// Keeps its own angle, so x and z stay as they were at start.
		angle = transform.eulerAngles;
	}

	// Update is called once per frame
	void Update () {
		// Turns 100 degrees per second around y, whatever the frame rate.
		angle.y += Time.deltaTime * 100;
		transform.eulerAngles = angle;
	}
}
