// Stand-in for the Smart Localization Unity plug-in (LanguageManager); not its code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
		public SmartCultureInfo(string languageCode) { this.languageCode = languageCode; }
	}

	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		public ChangeLanguageEventHandler OnChangeLanguage;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public static bool HasInstance { get { return instance != null; } }

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					var go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<LanguageManager>();
					var culture = instance.GetDeviceCultureIfSupported();
					instance.Load(culture != null ? culture.languageCode : "en");
				}
				return instance;
			}
		}

		/// <summary>
		/// Texts are read with file IO from JSON files under Resources/Languages beside the
		/// program, instead of from Unity Resources assets as the plug-in does.
		/// </summary>
		static string FileOf(string code) { return Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", code + ".json"); }

		bool Load(string code)
		{
			if (string.IsNullOrEmpty(code) || !File.Exists(FileOf(code))) return false;
			texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FileOf(code)));
			return true;
		}

		public SmartCultureInfo GetDeviceCultureIfSupported()
		{
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return File.Exists(FileOf(code)) ? new SmartCultureInfo(code) : null;
		}

		public void ChangeLanguage(SmartCultureInfo culture) { ChangeLanguage(culture.languageCode); }

		public void ChangeLanguage(string languageCode)
		{
			if (Load(languageCode) && OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			return key != null && texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
