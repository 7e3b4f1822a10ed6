// Stand-in for the Unity engine's camera, renderers, materials, sprites, textures, text, animation and particles (data only; not Unity's code).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera k && !k.destroyed && k.enabled && k.go.activeInHierarchy && k.go.tag == "MainCamera") return k;
				return null;
			}
		}
		/// <summary>
		/// Only an orthographic projection is modelled. Unity's perspective cameras also scale x
		/// and y with the distance given in z, which this stub never does.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize;
			Vector3 l = new Vector3((p.x / Screen.width * 2f - 1f) * h * aspect, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float h = orthographicSize;
			return new Vector3((l.x / (h * aspect) + 1f) * 0.5f * Screen.width, (l.y / h + 1f) * 0.5f * Screen.height, l.z);
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			floats = new Dictionary<string, float>(source.floats); colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public float GetFloat(string n) => floats.TryGetValue(n, out float f) ? f : 0f;
		public void SetFloat(string n, float v) => floats[n] = v;
		public Color GetColor(string n) => colors.TryGetValue(n, out Color c) ? c : Color.white;
		public void SetColor(string n, Color v) => colors[n] = v;
		public Vector2 GetTextureOffset(string n) => offsets.TryGetValue(n, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string n, Vector2 v) => offsets[n] = v;
	}

	public class Renderer : Component
	{
		Material m_Material; bool instanced;
		public bool enabled = true;
		public Material sharedMaterial { get { return m_Material; } }
		public Material material
		{
			get { if (!instanced) { m_Material = m_Material is null ? new Material() : new Material(m_Material); instanced = true; } return m_Material; }
		}
		internal override void OnCloned() { instanced = false; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size { get; set; }
	}

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth = 1f, endWidth = 1f;
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		/// <summary>
		/// This stub ignores pivot and pixelsPerUnit, whereas Unity uses them to place and size the
		/// sprite in world units.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
			=> new Sprite { texture = texture, rect = rect };
	}

	public enum FilterMode { Point, Bilinear }
	public enum TextureWrapMode { Repeat }
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, DXT5 = 12 }

	public class Texture : Object
	{
		protected int m_Width, m_Height;
		public virtual int width { get { return m_Width; } }
		public virtual int height { get { return m_Height; } }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
	}

	public sealed class Texture2D : Texture
	{
		byte[] m_Png;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { m_Width = width; m_Height = height; format = textureFormat; }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		/// <summary>
		/// No pixels are read here: the call only drops any loaded PNG, so a later EncodeToPNG
		/// yields a blank image of the texture's size. Unity copies the pixels from the active
		/// render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { m_Png = null; }
		public bool LoadImage(byte[] data, bool markNonReadable = false)
		{
			// Only PNG data is accepted in this stub, recognised by its signature and header
			// bytes, and width and height come from the header without decoding any pixels.
			// Unity's LoadImage also reads JPG.
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[12] != (byte)'I' || data[13] != (byte)'H') return false;
			m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			m_Png = (byte[])data.Clone(); format = TextureFormat.RGBA32;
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
					z.Write(new byte[4 * m_Width], 0, 4 * m_Width);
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
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text => m_Text;
		public override string ToString() => m_Text;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode;
	}

	public sealed class Animation : Behaviour
	{
		List<AnimationClip> clips = new List<AnimationClip>();
		string current; double start;
		public AnimationClip clip;
		public WrapMode wrapMode;
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			AnimationClip c = clip.name == newName ? clip : new AnimationClip { name = newName, length = clip.length, wrapMode = clip.wrapMode };
			clips.Add(c);
		}
		public void RemoveClip(string clipName) => clips.RemoveAll(c => c.name == clipName);
		public AnimationClip GetClip(string name)
		{
			foreach (AnimationClip c in clips) if (c.name == name) return c;
			return !(clip is null) && clip.name == name ? clip : null;
		}
		public bool Play(string animation) { if (GetClip(animation) is null) return false; current = animation; start = Time.timeD; return true; }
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
				return m == WrapMode.Loop || Time.timeD - start < c.length;
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		bool emitting = true;
		public Color startColor = Color.white;
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get { return ps.emitting; } set { ps.emitting = value; } }
		}
		public EmissionModule emission => new EmissionModule { ps = this };
	}
}
