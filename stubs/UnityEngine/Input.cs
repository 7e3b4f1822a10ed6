// Stand-in for the Unity engine's Input, KeyCode, LayerMask and Screen (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static Vector3 pendingPos, pos;
		internal static bool pendingPressed, pressed, wasPressed;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition => pos;
		/// <summary>
		/// Only button 0 can ever read as pressed here. Unity also reports other mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
		public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		internal static void BeginFrame() { wasPressed = pressed; pressed = pendingPressed; pos = pendingPos; keys = pendingKeys; pendingKeys = new HashSet<KeyCode>(); }
		internal static void Clear() { pendingPos = pos = Vector3.zero; pendingPressed = pressed = wasPressed = false; pendingKeys.Clear(); keys.Clear(); }
	}

	public struct LayerMask
	{
		/// <summary>
		/// A fixed table of layer names, whereas Unity reads the project's layer settings.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Touch" };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(names, layerName);
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 160f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}
}
