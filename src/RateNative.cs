using UnityEngine;

/// <summary>
/// The native rating prompt; its object shows only when this platform has a rating link.
/// </summary>
public class RateNative : MonoBehaviour
{
	public string m_Google;
	public string m_Amazon;
	public string m_IOS;
	public string m_WP8;

	public void SetLink(string google, string amazon, string ios, string wp8)
	{
		m_Google = google;
		m_Amazon = amazon;
		m_IOS = ios;
		m_WP8 = wp8;
	}

	public void RateChecker()
	{
#if UNITY_IOS
		string link = m_IOS;
#elif UNITY_WP8
		string link = m_WP8;
#else
		// The "amazon" PlayerPrefs flag set to 1 picks the Amazon link, as GoToWebPage does.
		string link = PlayerPrefs.GetInt("amazon", 0) == 1 ? m_Amazon : m_Google;
#endif
		gameObject.SetActive(!string.IsNullOrEmpty(link));
	}
}
