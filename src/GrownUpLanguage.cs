/*
 * Serializable struct of ten strings for one language: title, two content parts, four how-to-play
 * texts, footer and instructions.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;

[Serializable]
public struct GrownUpLanguage
{
	public string Language;
	public string Title;
	public string Content;
	public string Content2;
	public string HowToPlay1;
	public string HowToPlay2;
	public string HowToPlay3;
	public string HowToPlay4;
	public string Footer;
	public string Instructions;
}
