// Stand-in for the Unity engine's PlayerPrefs, kept in persistentDataPath/PlayerPrefs.json (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string loaded;
		static DateTime stamp;
		static Dictionary<string, object> data = new Dictionary<string, object>();

		static Dictionary<string, object> Data
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (path == loaded && Stamp(path) == stamp) return data;
				loaded = path; stamp = Stamp(path); data = new Dictionary<string, object>();
				if (File.Exists(path))
					using (JsonTextReader r = new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None })
					foreach (KeyValuePair<string, JToken> p in (JObject)JToken.ReadFrom(r))
						data[p.Key] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
				return data;
			}
		}
		static DateTime Stamp(string path) => File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
		/// <summary>
		/// In this stub every Set rewrites the whole file at once. Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Data[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => Data.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void Save()
		{
			JObject o = new JObject();
			foreach (KeyValuePair<string, object> p in Data) o[p.Key] = JToken.FromObject(p.Value);
			File.WriteAllText(loaded, o.ToString());
			stamp = Stamp(loaded);
		}
	}
}
