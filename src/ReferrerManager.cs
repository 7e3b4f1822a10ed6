/*
 * Keeps one ReferrerManager as the shared instance and destroys later copies one frame after they
 * start. SetAdWatched and SetIAPBought only write log lines. GetDeviceID reads the Android secure
 * device identifier through JNI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

public class ReferrerManager : MonoBehaviour
{
	private bool m_IsRegistered = false;
	private string m_TableName = "Ellemex_House";
	public static ReferrerManager m_Instance;

	string m_UpdateIAPLink = "http://referrer.example/ReferrerDB/ReferrerTracking_LTVIncrease.php";
	string m_UpdateAdLink = "http://referrer.example/ReferrerDB/ReferrerTracking_AdWatched.php";
	string m_CheckUserLink = "http://referrer.example/ReferrerDB/ReferrerTracking_CheckRegistration.php";
	string m_RegisterLink = "http://referrer.example/ReferrerDB/ReferrerTracking_Register.php";

	private Dictionary<string, string> m_UTMTag = new Dictionary<string, string>();
	private string m_LocationCode = string.Empty;

	public void SetAdWatched()
	{
		Debug.Log("setting ads increase");
	}

	public void SetIAPBought(decimal value)
	{
		Debug.Log("setting ltv increase");
	}

	IEnumerator Start()
	{
		// Waiting one frame delays the instance check until after the first frame of any copy.
		yield return null;
		if(m_Instance != null)
		{
			if(m_Instance != this)
			{
				// Destroys the whole GameObject of the later copy, not just this component.
				Destroy(gameObject);
			}
		}
		else
		{
			m_Instance = this;
		}
	}

	private string GetDeviceID()
	{
		// Works only on an Android player, where the AndroidJava classes can reach the current
		// activity's content resolver.
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
		AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
		return secure.CallStatic<string>("getString", contentResolver, "android_id");
	}
}
