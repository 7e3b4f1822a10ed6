// Stand-in for the Unity engine's Input, KeyCode, LayerMask and Screen (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static Vector3 pendingPos, pos;
		internal static bool pendingPressed, pressed, wasPressed;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition => pos;
		public static bool mousePresent => true;
		public static bool touchSupported => false;
		public static bool multiTouchEnabled = false;
		public static bool GetMouseButton(int button) => button == 0 && pressed;
		public static bool GetMouseButtonDown(int button) => button == 0 && pressed && !wasPressed;
		public static bool GetMouseButtonUp(int button) => button == 0 && !pressed && wasPressed;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) || key == KeyCode.Mouse0 && GetMouseButtonDown(0);
		public static bool GetKey(KeyCode key) => keys.Contains(key) || key == KeyCode.Mouse0 && pressed;
		public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && GetMouseButtonUp(0);
		public static bool anyKeyDown => keys.Count > 0 || GetMouseButtonDown(0);
		internal static void BeginFrame() { wasPressed = pressed; pressed = pendingPressed; pos = pendingPos; keys = pendingKeys; pendingKeys = new HashSet<KeyCode>(); }
		internal static void Clear() { pendingPos = pos = Vector3.zero; pendingPressed = pressed = wasPressed = false; pendingKeys.Clear(); keys.Clear(); }
	}

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Touch" };
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(names, layerName);
		public static string LayerToName(int layer) => layer >= 0 && layer < names.Length ? names[layer] : "";
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
		public static float dpi { get; set; } = 160f;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}
}
