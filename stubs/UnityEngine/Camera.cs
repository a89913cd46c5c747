// Stand-in for Unity's engine (UnityEngine, Unity 4): Camera (Camera.main, a plain top-down screen/world mapping) and Screen.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static float dpi { get; set; }
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; }
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		static Screen() { width = 1280; height = 720; dpi = 160; fullScreen = true; showCursor = true; orientation = ScreenOrientation.LandscapeLeft; }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>
	/// Screen and world meet in a plain top-down view whatever the camera's rotation: screen pixel (sx, sy) lies over
	/// world (cam.x + (sx - W/2) * K, cam.z + (sy - H/2) * K), K = 0.05 world units a pixel, so 1280x720 covers 64x36 units;
	/// screen z is the height below the camera. ScreenPointToRay starts at the camera's height and points straight down.
	/// </summary>
	public class Camera : Behaviour
	{
		public const float K = 0.05f;
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] float m_Near = 0.3f;
		[SerializeField] float m_Far = 1000f;
		[SerializeField] float m_Depth;
		[SerializeField] int m_CullingMask = -1;
		[SerializeField] Color m_BackgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		[SerializeField] CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
		[SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);

		public static Camera main { get { return EngineHost.ActiveComponents<Camera>().FirstOrDefault(c => c.enabledFlag && c.go.tag == "MainCamera"); } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return EngineHost.ActiveComponents<Camera>().Where(c => c.enabledFlag).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public float nearClipPlane { get { return m_Near; } set { m_Near = value; } }
		public float farClipPlane { get { return m_Far; } set { m_Far = value; } }
		public float depth { get { return m_Depth; } set { m_Depth = value; } }
		public int cullingMask { get { return m_CullingMask; } set { m_CullingMask = value; } }
		public Color backgroundColor { get { return m_BackgroundColor; } set { m_BackgroundColor = value; } }
		public CameraClearFlags clearFlags { get { return m_ClearFlags; } set { m_ClearFlags = value; } }
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } set { } }
		public RenderTexture targetTexture { get; set; }
		public bool hdr { get; set; }
		public void Render() { }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / K, Screen.height / 2f + (p.z - c.z) / K, c.y - p.y);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (s.x - Screen.width / 2f) * K, c.y - s.z, c.z + (s.y - Screen.height / 2f) * K);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) * K, c.y, c.z + (s.y - Screen.height / 2f) * K), Vector3.down);
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(WorldToScreenPoint(p)); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(ViewportToScreenPoint(v)); }
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
	}
}
