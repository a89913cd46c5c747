// Stand-in for Unity's engine (UnityEngine, Unity 4): Component, Behaviour and Transform (hierarchy, local/world position, rotation, scale).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return (object)go == null ? null : go.tr; } }
		public override string name { get { return (object)go == null ? base.name : go.name; } set { if ((object)go != null) go.name = value; else base.name = value; } }
		public string tag { get { return (object)go == null ? "Untagged" : go.tag; } set { if ((object)go != null) go.tag = value; } }

		/// <summary>
		/// A destroyed component keeps its go here, so these calls still reach its GameObject,
		/// whereas Unity throws MissingReferenceException on a destroyed component.
		/// </summary>
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		// Unity 4 shortcuts
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return go.GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return go.GetComponent<GUITexture>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; EngineHost.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled { get { return enabledFlag && !destroyed && (object)go != null && go.activeInHierarchy; } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTr;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos;
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = Vector3.one;

		internal Transform() { }

		// ---- hierarchy
		public Transform parent { get { return parentTr; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentTr)) return;
			if (p != null && (p == this || p.IsChildOf(this))) { Debug.LogError("SetParent: would make a loop"); return; }
			Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
			bool wasActive = go.activeInHierarchy;
			if ((object)parentTr != null) parentTr.children.Remove(this);
			parentTr = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScl = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			if (p != null && p.go.isAsset && !go.isAsset) EngineHost.MakeAsset(go);
			EngineHost.HierarchyChanged(go, wasActive);
		}
		public Transform root { get { Transform t = this; while ((object)t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public bool IsChildOf(Transform p) { for (Transform t = this; (object)t != null; t = t.parentTr) if (t == p) return true; return false; }
		public Transform Find(string name)
		{
			if (name == null) return null;
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part == "") continue;
				if (part == "..") { t = t.parentTr; if ((object)t == null) return null; continue; }
				t = t.children.FirstOrDefault(c => !c.destroyed && c.go.name == part);
				if ((object)t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// ---- local values
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }

		// ---- world values (composed through the parents)
		public Vector3 position
		{
			get { return (object)parentTr == null ? localPos : parentTr.TransformPoint(localPos); }
			set { localPos = (object)parentTr == null ? value : parentTr.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)parentTr == null ? localRot : parentTr.rotation * localRot; }
			set { localRot = (object)parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
		}
		/// <summary>
		/// Multiplies the local scales axis by axis and ignores every rotation along the chain, so
		/// under a rotated, non-uniformly scaled parent this can differ from Unity's lossyScale,
		/// which Unity takes from the full world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return (object)parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
			return (object)parentTr == null ? q : parentTr.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = (object)parentTr == null ? p : parentTr.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRot) * (q - localPos);
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		// ---- moving
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude < 1e-12f) return;
			rotation = Quaternion.LookRotation(d, worldUp);
		}

		static float Div(float a, float b) { return Math.Abs(b) < 1e-12f ? 0f : a / b; }
	}
}
