/*
 * Holds shared touch and in-air flags through the static instance. Start sets it, and OnDestroy
 * clears it only while it is still this object.
 */
using UnityEngine;

public class InAirChecker : MonoBehaviour {
	public static InAirChecker instance;
	public bool isSomethingInAirNow = false;
	public bool isTouchingSomethingNow = false;
	public bool isTouchingUIElement = false;
	
	void Start () {
		instance = this;
	}
	
	void OnDestroy() {
		if (instance == this) instance = null;
	}
}
