/*
 * Serializable struct grouping six strings: text and URLs for a banner.
 */
using UnityEngine;
using System;

[Serializable]
public struct ClickBanner
{
	public string Name;
	public string Description;
	public string IconUrl;
	public string ClickUrl;
	public string VideoUrl;
	public string ButtonText;
}
