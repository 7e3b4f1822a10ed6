// Stand-in for the Unity engine's Application, SystemInfo, Handheld and Android bridge (not Unity's code).
using System;
using System.IO;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from the UNITY_DATA environment variable, or else a
				// "persistent" folder under the working directory, which is then created. Unity
				// gives a fixed folder for each platform instead.
				string d = Environment.GetEnvironmentVariable("UNITY_DATA");
				d = Path.GetFullPath(string.IsNullOrEmpty(d) ? "persistent" : d);
				Directory.CreateDirectory(d);
				return d;
			}
		}
		public static NetworkReachability internetReachability =>
			string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_SERVER")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] h = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

	public enum FullScreenMovieControlMode { Full, Hidden }
	public enum FullScreenMovieScalingMode { Fill }

	public sealed class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine("movie " + path);
			return true;
		}
	}

	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public T CallStatic<T>(string methodName, params object[] args) => default(T);
		public T GetStatic<T>(string fieldName) => default(T);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
