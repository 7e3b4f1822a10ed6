/*
 * Base helpers that keep a cached version string (default "0") and a JSON payload in PlayerPrefs
 * under fixed keys, plus a file writer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MoreApps : MonoBehaviour
{
	public Button m_Button;
	public Image m_Sprite;
	public AppInfo m_Info;

	protected virtual void SaveFile(string path, byte[] bytes, string name)
	{
		//Save
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}
		// The path and name are joined by plain concatenation, so the path must end with a
		// separator.
		File.WriteAllBytes(path + name, bytes);
	}

	protected string GetCachedVersion()
	{
		return PlayerPrefs.GetString("MoreAppsVersion", "0");
	}

	protected void SetCachedVersion(string version)
	{
		PlayerPrefs.SetString("MoreAppsVersion", version);
	}

	protected void SaveJSON(string value)
	{
		PlayerPrefs.SetString("MoreAppsInfo", value);
	}

	protected string GetJSON()
	{
		if (PlayerPrefs.HasKey("MoreAppsInfo"))
		{
			return PlayerPrefs.GetString("MoreAppsInfo");
		}
		else
		{
			return string.Empty;
		}
	}
}
