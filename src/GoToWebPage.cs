/*
 * Opens a web link from OnClickAction. When genericForAllPlatform is set it opens url. Otherwise
 * it opens urlAmazon if the saved "amazon" preference equals 1, and urlAndroid in every other
 * case.
 */
using UnityEngine;

public class GoToWebPage : MonoBehaviour {

	public string url;
	public string urlAndroid;
	public string urlAmazon;
	public string urlIOS;
	public string urlWP8;
	public bool genericForAllPlatform = true;

	public void OnClickAction(){
		print("Pressed");
		if (genericForAllPlatform)
		{
			Debug.Log("Application.OpenURL genericForAllPlatform" + url);
			Application.OpenURL(url);
		}
		else
		{
			if (PlayerPrefs.GetInt("amazon", 0) == 1)
			{
				Debug.Log("Application.OpenURL amazon");
				Application.OpenURL(urlAmazon);
			}
			else
			{
				Debug.Log(urlAndroid);
				Debug.Log("Application.OpenURL urlAndroid");

				Application.OpenURL(urlAndroid);
			}
		}
	}
}
