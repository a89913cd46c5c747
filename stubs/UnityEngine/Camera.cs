// Stand-in for Unity's engine (UnityEngine, Unity 4): Camera (Camera.main, a plain top-down screen/world mapping) and Screen.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		static Screen() { width = 1280; height = 720; }
	}

	/// <summary>
	/// Screen and world meet in a plain top-down view whatever the camera's rotation: screen pixel (sx, sy) lies over
	/// world (cam.x + (sx - W/2) * K, cam.z + (sy - H/2) * K), K = 0.05 world units a pixel, so 1280x720 covers 64x36 units;
	/// screen z is the height below the camera. ScreenPointToRay starts at the camera's height and points straight down.
	/// </summary>
	public class Camera : Behaviour
	{
		public const float K = 0.05f;

		public static Camera main { get { return EngineHost.ActiveComponents<Camera>().FirstOrDefault(c => c.enabledFlag && c.go.tag == "MainCamera"); } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / K, Screen.height / 2f + (p.z - c.z) / K, c.y - p.y);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (s.x - Screen.width / 2f) * K, c.y, c.z + (s.y - Screen.height / 2f) * K), Vector3.down);
		}
	}
}
