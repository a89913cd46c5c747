// Stand-in for Unity's engine (UnityEngine, Unity 4): renderers, meshes, materials, shaders, textures, particles, lights, lightmaps, GUIText/GUITexture, Handheld, SystemInfo; plain state, nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		[SerializeField] int m_LightmapIndex = -1;
		[SerializeField] bool m_CastShadows = true;
		[SerializeField] bool m_ReceiveShadows = true;
		[SerializeField] int m_SortingOrder;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material
		{
			get { if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) }; return m_Materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public int lightmapIndex { get { return m_LightmapIndex; } set { m_LightmapIndex = value; } }
		public Vector4 lightmapTilingOffset { get; set; }
		public bool castShadows { get { return m_CastShadows; } set { m_CastShadows = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public bool isVisible { get { return m_Enabled && go != null && go.activeInHierarchy; } }
		/// <summary>World bounds of the object's mesh (MeshFilter), else of a unit box at the object.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				Vector3 e = local.extents, c = local.center;
				Bounds b = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
				for (int i = 1; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
		public void SetVertexCount(int count) { }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
	}
	public class TrailRenderer : Renderer
	{
		public float time { get; set; }
		public float startWidth { get; set; }
		public float endWidth { get; set; }
	}

	public class MeshFilter : Component
	{
		[SerializeField] Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		public Mesh mesh { get { if (m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
	}

	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); RecalculateBounds(); } }
		public int vertexCount { get { return verts.Length; } }
		public int[] triangles { get; set; }
		public Vector3[] normals { get; set; }
		public Vector4[] tangents { get; set; }
		public Vector2[] uv { get; set; }
		public Vector2[] uv2 { get; set; }
		public Color[] colors { get; set; }
		public Color32[] colors32 { get; set; }
		public Bounds bounds { get; set; }
		public int subMeshCount { get; set; }
		public Mesh() { triangles = new int[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; subMeshCount = 1; }
		public void RecalculateNormals() { normals = verts.Select(v => Vector3.up).ToArray(); }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
		public void Clear() { verts = new Vector3[0]; triangles = new int[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; bounds = new Bounds(); }
		public void Optimize() { }
		public void MarkDynamic() { }
		public void SetTriangles(int[] tris, int submesh) { triangles = tris; }
		public int[] GetTriangles(int submesh) { return triangles; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
		public bool isSupported { get { return true; } }
		public static int PropertyToID(string name) { return name == null ? 0 : name.GetHashCode(); }
	}

	/// <summary>Keeps what is set on it (textures, colours, floats, offsets); nothing is rendered.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; }
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Default-Material" : shader.name; }
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader; name = source.name; renderQueue = source.renderQueue;
			foreach (KeyValuePair<string, object> kv in source.props) props[kv.Key] = kv.Value;
		}
		public Material(string contents) { name = "Material"; }
		T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public bool HasProperty(string propertyName) { return props.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex"; }
		public void SetColor(string propertyName, Color c) { props[propertyName] = c; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float v) { props[propertyName] = v; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int v) { props[propertyName] = (float)v; }
		public int GetInt(string propertyName) { return (int)Get(propertyName, 0f); }
		public void SetVector(string propertyName, Vector4 v) { props[propertyName] = v; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetTexture(string propertyName, Texture t) { props[propertyName] = t; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "#offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "#scale"] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
		public void CopyPropertiesFromMaterial(Material m) { if (m != null) foreach (KeyValuePair<string, object> kv in m.props) props[kv.Key] = kv.Value; }
		public bool SetPass(int pass) { return true; }
	}
	public class PhysicMaterial : Object { }

	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
		public float mipMapBias { get; set; }
		public Vector2 texelSize { get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); } }
	}

	/// <summary>Pixels are kept (white at first); encoding gives no real image.</summary>
	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		public int mipmapCount { get { return 1; } }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = Math.Max(0, width); this.height = Math.Max(0, height); this.format = format;
			pixels = Enumerable.Repeat(Color.white, this.width * this.height).ToArray();
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }
		static Texture2D white, black;
		public static Texture2D whiteTexture { get { return white ?? (white = new Texture2D(4, 4) { name = "white" }); } }
		public static Texture2D blackTexture { get { if (black == null) { black = new Texture2D(4, 4) { name = "black" }; black.SetPixels(Enumerable.Repeat(Color.black, 16).ToArray()); } return black; } }
		public Color GetPixel(int x, int y)
		{
			if (width == 0 || height == 0) return Color.white;
			x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int x, int y, int w, int h)
		{
			Color[] r = new Color[w * h];
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j);
			return r;
		}
		public void SetPixels(Color[] colors) { if (colors != null && colors.Length == pixels.Length) pixels = (Color[])colors.Clone(); }
		public void SetPixels(int x, int y, int w, int h, Color[] colors)
		{
			for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) if (j * w + i < colors.Length) SetPixel(x + i, y + j, colors[j * w + i]);
		}
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { if (colors != null && colors.Length == pixels.Length) pixels = colors.Select(c => (Color)c).ToArray(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int w, int h) { width = w; height = h; pixels = Enumerable.Repeat(Color.white, w * h).ToArray(); return true; }
		public bool Resize(int w, int h, TextureFormat f, bool mipmap) { format = f; return Resize(w, h); }
		public bool LoadImage(byte[] data) { return false; }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public class ParticleSystem : Component
	{
		[SerializeField] bool m_PlayOnAwake = true;
		[SerializeField] bool m_Loop = true;
		[SerializeField] float m_Duration = 5f;
		[SerializeField] bool m_EnableEmission = true;
		[SerializeField] float m_EmissionRate = 10f;
		[SerializeField] float m_StartLifetime = 5f;
		[SerializeField] float m_StartSpeed = 5f;
		[SerializeField] float m_StartSize = 1f;
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] float m_PlaybackSpeed = 1f;
		bool playing, paused;
		public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public float duration { get { return m_Duration; } }
		public bool enableEmission { get { return m_EnableEmission; } set { m_EnableEmission = value; } }
		public float emissionRate { get { return m_EmissionRate; } set { m_EmissionRate = value; } }
		public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
		public float startSpeed { get { return m_StartSpeed; } set { m_StartSpeed = value; } }
		public float startSize { get { return m_StartSize; } set { m_StartSize = value; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public float playbackSpeed { get { return m_PlaybackSpeed; } set { m_PlaybackSpeed = value; } }
		public bool isPlaying { get { return playing && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !playing; } }
		public int particleCount { get { return 0; } }
		public float time { get; set; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { playing = true; paused = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { playing = false; paused = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		public void Pause() { paused = true; }
		public void Pause(bool withChildren) { paused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public void Simulate(float t) { }
		public bool IsAlive() { return playing; }
		public bool IsAlive(bool withChildren) { return playing; }
		IEnumerable<ParticleSystem> Children() { return go.GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this); }
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public class Light : Behaviour
	{
		[SerializeField] LightType m_Type = LightType.Point;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] float m_Intensity = 1f;
		[SerializeField] float m_Range = 10f;
		[SerializeField] float m_SpotAngle = 30f;
		[SerializeField] LightShadows m_Shadows;
		public LightType type { get { return m_Type; } set { m_Type = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
		public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
		public float range { get { return m_Range; } set { m_Range = value; } }
		public float spotAngle { get { return m_SpotAngle; } set { m_SpotAngle = value; } }
		public LightShadows shadows { get { return m_Shadows; } set { m_Shadows = value; } }
	}

	public sealed class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
		public Texture2D lightmapNear { get; set; }
	}
	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }
	public static class LightmapSettings
	{
		static LightmapData[] maps = new LightmapData[0];
		public static LightmapData[] lightmaps { get { return maps; } set { maps = value ?? new LightmapData[0]; } }
		public static LightmapsMode lightmapsMode { get; set; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; }
		public static float fogDensity { get; set; }
		public static Color ambientLight { get; set; }
		public static Material skybox { get; set; }
	}

	public class Font : Object
	{
		public Material material { get; set; }
		public bool dynamic { get { return true; } }
		public int fontSize { get { return 16; } }
	}
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return false; }
		public bool HitTest(Vector3 screenPosition, Camera camera) { return false; }
		public Rect GetScreenRect() { return new Rect(); }
	}
	public class GUIText : GUIElement
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value; } }
		public Font font { get; set; }
		public Material material { get; set; }
		public Color color { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Vector2 pixelOffset { get; set; }
		public bool richText { get; set; }
	}
	public class GUITexture : GUIElement
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Color color { get; set; }
		public Rect pixelInset { get; set; }
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }
	public static class Handheld
	{
		/// <summary>The last movie asked for (nothing is shown).</summary>
		public static string LastMovie { get; private set; }
		public static bool PlayFullScreenMovie(string path) { return PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { return PlayFullScreenMovie(path, bgColor, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return PlayFullScreenMovie(path, bgColor, controlMode, FullScreenMovieScalingMode.AspectFit); }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { LastMovie = path; return true; }
		public static void Vibrate() { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
		public static bool use32BitDisplayBuffer { get; set; }
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public static class SystemInfo
	{
		static string id;
		/// <summary>A fixed value for this machine and user (hash of their names).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
					using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
						id = string.Concat(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName)).Select(b => b.ToString("x2")));
				return id;
			}
		}
		public static string deviceModel { get { return "Stand-in"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 512; } }
		public static string graphicsDeviceName { get { return "None"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static bool supportsImageEffects { get { return false; } }
		public static bool supportsRenderTextures { get { return false; } }
	}
}
