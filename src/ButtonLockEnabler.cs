using UnityEngine;

/// <summary>
/// Button lock enabler.
/// </summary>
public class ButtonLockEnabler : Button2, ILockable
{
	public GameObject lockObj;
	public string goToLevel;
	public bool needToGoToWebPage = false;
	public bool needToGatherCustomAnalytics = false;
	public string url = "https://itunes.apple.com/us/artist/example-studio/id000000000";

	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start()
	{
		base.Start();
		// The PlayerPrefs flag keyed by goToLevel is 0 while no lock request is pending.
		PlayerPrefs.SetInt(goToLevel, 0);
	}

	/// <summary>
	/// Raises the press end event.
	/// </summary>
	public override void OnPressEnd()
	{
		// Replaces the base action, so nothing loads until the lock calls back. The flag stays 1
		// while the lock is open.
		PlayerPrefs.SetInt(goToLevel, 1);
		// Deactivating and then reactivating restarts the lock object, so its enable logic runs
		// again even if it was already showing.
		lockObj.SetActive(false);
		lockObj.SetActive(true);
		// Makes this button the target of the lock's callbacks.
		lockObj.GetComponent<KidLock>().activeILockEnabler = this;
        print("OnPressEnd" + lockObj.GetComponent<KidLock>().activeILockEnabler);
	}

	#region ILockable implementation
	/// <summary>
	/// Ons the access granted.
	/// </summary>
	public void AccessGranted()
	{
		PlayerPrefs.SetInt(goToLevel, 0);
		GatherAnalyticsCustom();
		// The web page path skips drive-out and changeScene and only unlocks the group before
		// opening url.
		if(!needToGoToWebPage)
		{
			if (needToDriveOutButtons)
			{
				DriveOutButtons();
			}
			else
			{
				foreach (Button2 tempButtonComp in allButtons)
				{
					tempButtonComp.pressable = true;
				}
				LoadLevel();
			}
		}
		else
		{
			foreach (Button2 tempButtonComp in allButtons)
			{
				tempButtonComp.pressable = true;
			}
			print("Application.OpenURL AccessGranted ButtonLockEnabler " + url);
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Ons the access denied.
	/// </summary>
	public void AccessDenied()
	{
		// Denial only unlocks the group, and the goToLevel flag is left at 1.
		foreach (Button2 tempButtonComp in allButtons)
		{
			tempButtonComp.pressable = true;
		}
	}
	#endregion

	/// <summary>
	/// Gathers the analytics custom.
	/// </summary>
	private void GatherAnalyticsCustom()
	{
	}
}
