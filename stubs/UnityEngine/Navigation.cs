// Stand-in for Unity's engine (UnityEngine, Unity 4): NavMeshAgent, moving its object straight toward its destination (no mesh, no obstacles).
using System;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		[SerializeField] float m_Speed = 3.5f;
		[SerializeField] float m_StoppingDistance;
		[SerializeField] float m_Height = 2f;
		[SerializeField] bool m_UpdatePosition = true;
		[SerializeField] bool m_UpdateRotation = true;
		Vector3 dest;
		bool hasDest, stopped;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		/// <summary>Setting a destination starts moving again after Stop() (the scripts rely on this; they never call Resume).</summary>
		public Vector3 destination
		{
			get { return hasDest ? dest : transform.position; }
			set { SetDestination(value); }
		}
		/// <summary>Ignored (false) unless the agent is active and enabled, as in Unity.</summary>
		public bool SetDestination(Vector3 target)
		{
			if (!isActiveAndEnabled) return false;
			dest = target; hasDest = true; stopped = false;
			return true;
		}
		public void Stop() { stopped = true; }

		// disabling or deactivating the agent drops its path
		internal void Disabled() { hasDest = false; stopped = false; }

		// one frame: straight toward the destination on the XZ plane, at speed, stopping at stoppingDistance
		internal void Move(float dt)
		{
			if (!enabledFlag || !hasDest || stopped || !m_UpdatePosition || dt <= 0f) return;
			Vector3 pos = transform.position;
			Vector3 d = dest - pos; d.y = 0;
			float left = d.magnitude - m_StoppingDistance;
			if (left <= 1e-5f) return;
			float step = Math.Min(m_Speed * dt, left);
			Vector3 dir = d / d.magnitude;
			// on the mesh: an agent placed above the ground (a flyer's spawn point) is set down on it
			Vector3 next = pos + dir * step; next.y = dest.y;
			transform.position = next;
			if (m_UpdateRotation) transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
