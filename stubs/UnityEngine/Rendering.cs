// Stand-in for the Unity engine's camera, renderers, materials, sprites, textures, text, animation and particles (data only; not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, depth;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera k && !k.destroyed && k.enabled && k.go.activeInHierarchy && k.go.tag == "MainCamera") return k;
				return null;
			}
		}
		float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = HalfHeight(p.z);
			Vector3 l = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3((l.x / (h * aspect) + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Shader shader;
		public int renderQueue = -1;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader;
			floats = new Dictionary<string, float>(source.floats); colors = new Dictionary<string, Color>(source.colors);
			textures = new Dictionary<string, Texture>(source.textures); offsets = new Dictionary<string, Vector2>(source.offsets); scales = new Dictionary<string, Vector2>(source.scales);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public bool HasProperty(string n) => floats.ContainsKey(n) || colors.ContainsKey(n) || textures.ContainsKey(n) || n == "_Color" || n == "_MainTex";
		public float GetFloat(string n) => floats.TryGetValue(n, out float f) ? f : 0f;
		public void SetFloat(string n, float v) => floats[n] = v;
		public int GetInt(string n) => (int)GetFloat(n);
		public void SetInt(string n, int v) => floats[n] = v;
		public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : Color.white;
		public void SetColor(string n, Color v) => colors[n] = v;
		public Texture GetTexture(string n) => textures.TryGetValue(n, out Texture t) ? t : null;
		public void SetTexture(string n, Texture v) => textures[n] = v;
		public Vector2 GetTextureOffset(string n) => offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string n, Vector2 v) => offsets[n] = v;
		public Vector2 GetTextureScale(string n) => scales.TryGetValue(n, out Vector2 v) ? v : Vector2.one;
		public void SetTextureScale(string n, Vector2 v) => scales[n] = v;
	}

	public class Renderer : Component
	{
		Material m_Material; bool instanced;
		public bool enabled = true;
		public int sortingOrder, sortingLayerID;
		public string sortingLayerName = "Default";
		public bool isVisible => enabled && go.activeInHierarchy;
		public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instanced = false; } }
		public Material material
		{
			get { if (!instanced) { m_Material = m_Material is null ? new Material((Shader)null) : new Material(m_Material); instanced = true; } return m_Material; }
			set { m_Material = value; instanced = true; }
		}
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		internal override void OnCloned() { instanced = false; }
	}

	public enum SpriteDrawMode { Simple, Sliced, Tiled }

	public sealed class SpriteRenderer : Renderer
	{
		Vector2 m_Size; bool sizeSet;
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public SpriteDrawMode drawMode;
		public Vector2 size { get { return sizeSet || sprite is null ? m_Size : (Vector2)sprite.bounds.size; } set { m_Size = value; sizeSet = true; } }
		public override Bounds bounds => sprite is null && !sizeSet ? base.bounds : Collider2D.Box(transform, sprite is null ? Vector3.zero : sprite.bounds.center, size, true);
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth = 1f, endWidth = 1f, time = 5f, widthMultiplier = 1f;
		public Color startColor = Color.white, endColor = Color.white;
		public void Clear() { }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public Bounds bounds => new Bounds((rect.size * 0.5f - pivot) / pixelsPerUnit, rect.size / pixelsPerUnit);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture, rect = rect, pivot = Vector2.Scale(pivot, rect.size), pixelsPerUnit = pixelsPerUnit };
	}

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

	public class Texture : Object
	{
		protected int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public int anisoLevel = 1;
	}

	public sealed class Texture2D : Texture
	{
		byte[] m_Png;
		Color32[] m_Pixels;
		public TextureFormat format { get; private set; }
		public int mipmapCount => 1;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { m_Width = width; m_Height = height; format = textureFormat; }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }
		public static Texture2D whiteTexture => new Texture2D(4, 4);
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		public bool Resize(int width, int height) { m_Width = width; m_Height = height; m_Pixels = null; m_Png = null; return true; }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { m_Png = null; }
		Color32[] Pixels => m_Pixels ??= new Color32[m_Width * m_Height];
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) { Pixels[y * m_Width + x] = color; m_Png = null; } }
		public Color GetPixel(int x, int y) => Pixels[Mathf.Clamp(y, 0, m_Height - 1) * m_Width + Mathf.Clamp(x, 0, m_Width - 1)];
		public void SetPixels(Color[] colors) { for (int i = 0; i < colors.Length && i < Pixels.Length; i++) Pixels[i] = colors[i]; m_Png = null; }
		public Color[] GetPixels() { Color[] r = new Color[Pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = Pixels[i]; return r; }
		public bool LoadImage(byte[] data, bool markNonReadable = false)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[12] != (byte)'I' || data[13] != (byte)'H') return false;
			m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			m_Png = (byte[])data.Clone(); m_Pixels = null; format = TextureFormat.RGBA32;
			return true;
		}
		public byte[] EncodeToPNG()
		{
			if (m_Png != null) return (byte[])m_Png.Clone();
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
				for (int y = m_Height - 1; y >= 0; y--)
				{
					z.WriteByte(0);
					for (int x = 0; x < m_Width; x++) { Color32 c = m_Pixels == null ? default(Color32) : m_Pixels[y * m_Width + x]; z.Write(new[] { c.r, c.g, c.b, c.a }, 0, 4); }
				}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			Chunk(png, "IHDR", new byte[] { (byte)(m_Width >> 24), (byte)(m_Width >> 16), (byte)(m_Width >> 8), (byte)m_Width, (byte)(m_Height >> 24), (byte)(m_Height >> 16), (byte)(m_Height >> 8), (byte)m_Height, 8, 6, 0, 0, 0 });
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
			Int(s, (uint)data.Length); s.Write(t, 0, 4); s.Write(data, 0, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte[] part in new[] { t, data })
				foreach (byte b in part) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1; }
			Int(s, ~crc);
		}
		static void Int(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
	}

	public class TextAsset : Object
	{
		string m_Text = "";
		public TextAsset() { }
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text => m_Text;
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(m_Text);
		public override string ToString() => m_Text;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { }

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public FontStyle fontStyle;
		public TextAnchor anchor;
		public bool richText = true;
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationClip> clips = new List<AnimationClip>();
		string current; double start;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationClip c = clip.name == newName ? clip : new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
			clips.Add(c);
		}
		public void RemoveClip(string clipName) => clips.RemoveAll(c => c.name == clipName);
		public int GetClipCount() => clips.Count;
		public AnimationClip GetClip(string name)
		{
			foreach (AnimationClip c in clips) if (c.name == name) return c;
			return !(clip is null) && clip.name == name ? clip : null;
		}
		public bool Play() => !(clip is null) && Play(clip.name);
		public bool Play(string animation) { if (GetClip(animation) is null) return false; current = animation; start = Time.timeD; return true; }
		public bool CrossFade(string animation, float fadeLength = 0.3f) => Play(animation);
		public void Stop() { current = null; }
		public void Stop(string name) { if (current == name) current = null; }
		public bool IsPlaying(string name) => current == name && isPlaying;
		public bool isPlaying
		{
			get
			{
				AnimationClip c = current == null ? null : GetClip(current);
				if (c is null) return false;
				WrapMode m = wrapMode != WrapMode.Default ? wrapMode : c.wrapMode;
				return m == WrapMode.Loop || m == WrapMode.PingPong || m == WrapMode.ClampForever || Time.timeD - start < c.length;
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		bool playing, emitting = true;
		public bool playOnAwake = true;
		public Color startColor = Color.white;
		public float startSize = 1f, startSpeed = 5f, startLifetime = 5f;
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get { return ps.emitting; } set { ps.emitting = value; } }
		}
		public EmissionModule emission => new EmissionModule { ps = this };
		public bool isPlaying => playing;
		public bool isStopped => !playing;
		public bool isEmitting => playing && emitting;
		public void Play(bool withChildren = true) { playing = true; }
		public void Stop(bool withChildren = true) { playing = false; }
		public void Pause(bool withChildren = true) { playing = false; }
		public void Clear(bool withChildren = true) { }
		public void Emit(int count) { }
		internal override void OnEngineEnable() { if (playOnAwake) playing = true; }
	}
}
