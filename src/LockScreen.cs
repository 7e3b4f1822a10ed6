using UnityEngine;

public class LockScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hands screen sleep back to the device's own setting.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
}
