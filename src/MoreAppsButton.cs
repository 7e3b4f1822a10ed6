/*
 * Serializable holders for a more-apps entry's textures and for the UI references of its button;
 * neither holds any behavior.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MoreAppsComponents
{
	public Texture2D m_Icon;
	public Texture2D m_MainBanner;
	public List<Texture2D> m_Banners = new List<Texture2D> ();
}

public class MoreAppsButton : MonoBehaviour 
{
	public Text m_AppName;
	public Text m_Description;
	public Image m_Icon;
	public UnityEngine.UI.Button m_Open;
	public UnityEngine.UI.Button m_WatchVideo;
}
