// Stand-in for the Firebase Unity SDK (RemoteConfig, Analytics, Messaging); not its code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Firebase.RemoteConfig
{
	public struct ConfigValue
	{
		string value;
		internal ConfigValue(string value) { this.value = value; }
		public string StringValue { get { return value ?? ""; } }
		public long LongValue
		{
			get
			{
				long l; double d;
				if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
				return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (long)d : 0;
			}
		}
		public bool BooleanValue { get { return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase) || value == "1"; } }
	}

	public static class FirebaseRemoteConfig
	{
		static Dictionary<string, string> defaults = new Dictionary<string, string>();
		static Dictionary<string, string> active = new Dictionary<string, string>();
		static Dictionary<string, string> fetched;

		static string Text(object o)
		{
			if (o is bool) return (bool)o ? "true" : "false";
			return Convert.ToString(o, CultureInfo.InvariantCulture);
		}

		public static void SetDefaults(IDictionary<string, object> values)
		{
			defaults = new Dictionary<string, string>();
			foreach (var kv in values) defaults[kv.Key] = Text(kv.Value);
		}

		// The activated values are kept on the device, so a restart finds them active again.
		static string ActiveFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "RemoteConfig.json"); } }

		/// <summary>
		/// Nothing is requested over the network: the fetch reads a JSON object from the file named
		/// by the REMOTE_CONFIG environment variable. When that variable is unset or the file is
		/// missing, nothing is fetched and ActivateFetched returns false.
		/// </summary>
		public static Task FetchAsync()
		{
			if (File.Exists(ActiveFile)) active = JObject.Parse(File.ReadAllText(ActiveFile)).ToObject<Dictionary<string, string>>();
			string path = Environment.GetEnvironmentVariable("REMOTE_CONFIG");
			if (!string.IsNullOrEmpty(path) && File.Exists(path))
			{
				fetched = new Dictionary<string, string>();
				foreach (var p in JObject.Parse(File.ReadAllText(path)).Properties())
					fetched[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : Text(((JValue)p.Value).Value);
			}
			// A real fetch takes network time: it completes at the end of the frame, after that frame's Start calls.
			var done = new TaskCompletionSource<bool>();
			Action end = null;
			end = () => { UnityEngine.Engine.EndOfFrame -= end; done.SetResult(true); };
			UnityEngine.Engine.EndOfFrame += end;
			return done.Task;
		}

		public static bool ActivateFetched()
		{
			if (fetched == null) return false;
			bool changed = fetched.Count != active.Count;
			foreach (var kv in fetched)
			{
				string v;
				if (!active.TryGetValue(kv.Key, out v) || v != kv.Value) changed = true;
			}
			active = new Dictionary<string, string>(fetched);
			Directory.CreateDirectory(UnityEngine.Application.persistentDataPath);
			File.WriteAllText(ActiveFile, JObject.FromObject(active).ToString());
			return changed;
		}

		public static ConfigValue GetValue(string key)
		{
			string v;
			if (!active.TryGetValue(key, out v)) defaults.TryGetValue(key, out v);
			return new ConfigValue(v);
		}
	}
}

namespace Firebase.Analytics
{
	public class Parameter
	{
		public string name, value;
		public Parameter(string name, string value) { this.name = name; this.value = value; }
	}

	public static class FirebaseAnalytics
	{
		/// <summary>
		/// Writes the event to the console instead of sending it to Firebase Analytics.
		/// </summary>
		public static void LogEvent(string name, params Parameter[] parameters)
		{
			string line = "analytics " + name;
			foreach (var p in parameters) line += " " + p.name + "=" + p.value;
			Console.WriteLine(line);
		}

		public static void SetUserProperty(string name, string value) { Console.WriteLine("analytics user_property " + name + "=" + value); }
	}
}

namespace Firebase.Messaging
{
	public class FirebaseMessage
	{
		public IDictionary<string, string> Data { get; set; }
	}

	public class TokenReceivedEventArgs : EventArgs
	{
		public string Token { get; }
	}

	public class MessageReceivedEventArgs : EventArgs
	{
		public FirebaseMessage Message { get; private set; }
		public MessageReceivedEventArgs(FirebaseMessage message) { Message = message; }
	}

	public static class FirebaseMessaging
	{
		/// <summary>
		/// Handlers added here are dropped, so no token ever arrives, whereas the SDK raises this
		/// event once it receives a registration token.
		/// </summary>
		public static event EventHandler<TokenReceivedEventArgs> TokenReceived { add { } remove { } }
		public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

		public static void Deliver(IDictionary<string, string> data)
		{
			var handler = MessageReceived;
			if (handler != null) handler(null, new MessageReceivedEventArgs(new FirebaseMessage { Data = data }));
		}
	}
}
