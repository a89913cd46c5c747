// Stand-in for Unity's engine (UnityEngine, Unity 4): colliders with world bounds, Physics.Raycast, and trigger enter/exit messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 o, d;
		public Ray(Vector3 origin, Vector3 direction) { o = origin; d = direction.normalized; }
		public Vector3 origin { get { return o; } set { o = value; } }
		public Vector3 direction { get { return d; } set { d = value.normalized; } }
		public Vector3 GetPoint(float distance) { return o + d * distance; }
		public override string ToString() { return "Origin: " + o + ", Dir: " + d; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal bool InPlay { get { return !destroyed && m_Enabled && go != null && !go.isAsset && go.activeInHierarchy; } }
		internal virtual bool Sphere(out Vector3 center, out float radius) { center = Vector3.zero; radius = 0; return false; }
		internal virtual bool RayDistance(Ray ray, out float distance) { return bounds.IntersectRay(ray, out distance); }

		// world AABB of a local box (center, size)
		internal Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(transform.TransformPoint(center - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return b;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		/// <summary>
		/// Raycasts and overlaps use this world-aligned box. For a rotated collider it is larger
		/// than the oriented box that Unity tests.
		/// </summary>
		public override Bounds bounds { get { return BoxBounds(m_Center, m_Size); } }
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		internal override bool Sphere(out Vector3 c, out float r)
		{
			Vector3 s = transform.lossyScale;
			c = transform.TransformPoint(m_Center);
			r = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return true;
		}
		public override Bounds bounds { get { Vector3 c; float r; Sphere(out c, out r); return new Bounds(c, Vector3.one * (2 * r)); } }
		internal override bool RayDistance(Ray ray, out float distance)
		{
			Vector3 c; float r; Sphere(out c, out r);
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), cc = oc.sqrMagnitude - r * r;
			distance = 0;
			// A ray that starts inside the sphere hits it here at distance 0, while Unity's
			// raycasts do not report a collider that contains the ray's origin.
			if (cc <= 0) return true;                // origin inside
			float disc = b * b - cc;
			if (disc < 0 || b > 0) return false;
			distance = -b - (float)Math.Sqrt(disc);
			return true;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		// nearest first
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in EngineHost.ActiveComponents<Collider>())
			{
				if (!c.InPlay || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float d;
				if (c.RayDistance(ray, out d) && d <= maxDistance) hits.Add(MakeHit(c, ray, d));
			}
			// Unity's RaycastAll returns hits in no guaranteed order, and this stub sorts them
			// nearest first.
			return hits.OrderBy(h => h.distance).ToArray();
		}
		internal static RaycastHit MakeHit(Collider c, Ray ray, float d)
		{
			Vector3 p = ray.GetPoint(d);
			return new RaycastHit { collider = c, point = p, distance = d };
		}

		static bool Overlap(Collider a, Bounds ba, Collider b, Bounds bb)
		{
			Vector3 ca, cb; float ra, rb;
			bool sa = a.Sphere(out ca, out ra), sb = b.Sphere(out cb, out rb);
			if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
			if (sa) return bb.SqrDistance(ca) <= ra * ra;
			if (sb) return ba.SqrDistance(cb) <= rb * rb;
			return ba.Intersects(bb);
		}

		// ---- triggers: pairs (at least one a trigger) that start or stop overlapping, keyed by instance ids
		static Dictionary<long, Collider[]> touching = new Dictionary<long, Collider[]>();

		internal static void StepTriggers()
		{
			List<Collider> cols = EngineHost.ActiveComponents<Collider>().Where(c => c.InPlay).ToList();
			List<KeyValuePair<Collider, Bounds>> items = cols.Select(c => new KeyValuePair<Collider, Bounds>(c, c.bounds)).OrderBy(kv => kv.Value.min.x).ToList();
			Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < items.Count; i++)
			{
				float maxX = items[i].Value.max.x;
				for (int j = i + 1; j < items.Count && items[j].Value.min.x <= maxX; j++)
				{
					Collider a = items[i].Key, b = items[j].Key;
					// Here any overlapping pair with at least one trigger gets messages. Unity
					// also needs a Rigidbody on at least one of the two colliders.
					if (!a.isTrigger && !b.isTrigger) continue;
					if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;   // one body (Unity: same rigidbody)
					if (!Overlap(a, items[i].Value, b, items[j].Value)) continue;
					if (a.instanceId > b.instanceId) { Collider t = a; a = b; b = t; }
					now[((long)a.instanceId << 32) | (uint)b.instanceId] = new[] { a, b };
				}
			}
			Dictionary<long, Collider[]> before = touching;
			touching = now;
			// Only OnTriggerEnter and OnTriggerExit are sent here. Unity also sends OnTriggerStay
			// on every physics step while a pair stays overlapped.
			foreach (KeyValuePair<long, Collider[]> p in before)
				if (!now.ContainsKey(p.Key)) { Tell(p.Value[0], p.Value[1], "OnTriggerExit"); Tell(p.Value[1], p.Value[0], "OnTriggerExit"); }
			foreach (KeyValuePair<long, Collider[]> p in now.ToArray())
				if (!before.ContainsKey(p.Key))
				{
					if (!p.Value[0].InPlay || !p.Value[1].InPlay) { touching.Remove(p.Key); continue; }
					Tell(p.Value[0], p.Value[1], "OnTriggerEnter"); Tell(p.Value[1], p.Value[0], "OnTriggerEnter");
				}
		}

		// to every MonoBehaviour on self's object (disabled ones too, as Unity does), if that object is still live
		static void Tell(Collider self, Collider other, string message)
		{
			GameObject g = self.go;
			if (g == null || g.destroyed || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).awoken) Messages.Send(c, message, other);
		}

		internal static void ClearTriggers() { touching = new Dictionary<long, Collider[]>(); }
	}
}
