// Stand-in for Unity's engine (UnityEngine, Unity 4): renderers, meshes, materials, shaders, textures, particles, lightmaps, GUIText/GUITexture, Handheld, SystemInfo; plain state, nothing drawn.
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
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material material
		{
			// This returns the stored first material itself, so a change made through it also
			// reaches any other holder of that Material. Unity's material instead makes a copy of
			// the shared material for this renderer the first time it is read.
			get { if (m_Materials.Length == 0) m_Materials = new[] { new Material((Shader)null) }; return m_Materials[0]; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
		}
		public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
		public int lightmapIndex { get { return m_LightmapIndex; } set { m_LightmapIndex = value; } }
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
		public Bounds bounds { get; set; }
		/// <summary>
		/// The body is empty, so normals are never computed here. Unity's RecalculateNormals
		/// computes them from the triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(verts[0], Vector3.zero);
			foreach (Vector3 v in verts) b.Encapsulate(v);
			bounds = b;
		}
	}

	public sealed class Shader : Object
	{
	}

	/// <summary>Keeps what is set on it (textures, colours, floats, offsets); nothing is rendered.</summary>
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { name = shader == null ? "Default-Material" : shader.name; }
		T Get<T>(string key, T def) { object v; return props.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public void SetFloat(string propertyName, float v) { props[propertyName] = v; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "#offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "#scale"] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
	}

	public class Texture : Object
	{
	}

	/// <summary>Keeps nothing: no size, no pixels.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop do nothing here. Unity's versions start and stop emitting particles.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}

	public sealed class LightmapData
	{
	}
	public static class LightmapSettings
	{
		static LightmapData[] maps = new LightmapData[0];
		public static LightmapData[] lightmaps { get { return maps; } set { maps = value ?? new LightmapData[0]; } }
	}

	public class GUIElement : Behaviour
	{
	}
	public class GUIText : GUIElement
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value; } }
	}
	public class GUITexture : GUIElement
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
	}

	public enum FullScreenMovieControlMode { Full = 0 }
	public static class Handheld
	{
		/// <summary>Nothing is played here: false.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { return false; }
	}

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
	}
}
