/*
 * Opens the store through MoreAppsIOS when its Button is released, calling AccessGranted directly
 * with no kid lock. AccessGranted also clears the play button's isActive flag.
 */
using UnityEngine;

public class MoreAppsButtonIntro : MonoBehaviour, ILockable {

	public Button m_PlayButton;
	
	public MoreAppsIOS MoreApps = null;
	public KidLock kidlock;
	Button button = null;
	public Transform window = null;
	
	public Vector3 startPosition = new Vector3();
	public Vector3 endPosition = new Vector3();

	public string TrackScreen;
    public string ReturnTrackScreen;

	public string allApsUrl;

	public static bool needMoreAppsButton;
	
	public bool needKidlock = true;
	
	public void AccessDenied()
	{
		print("AccessDenied");
	}
	public void AccessGranted()
	{
		print("AccessGranted");
		// play button when accessgranted
		m_PlayButton.isActive = false;
		
		// Uses any MoreAppsIOS in the scene when none is assigned, and keeps it for later presses.
		if (MoreApps == null)
			MoreApps = GameObject.FindObjectOfType<MoreAppsIOS>();
		MoreApps.OpenStore();
	}
	
	// Use this for initialization
	void Start () {
		button = GetComponent<Button>();
		button.OnRelease += Button_OnRelease;
	}
	
	void Button_OnRelease(TouchInfo touchInfo)
	{
		AccessGranted ();//No more lock
	}
}
