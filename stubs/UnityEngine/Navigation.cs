// Stand-in for Unity's engine (UnityEngine, Unity 4): NavMeshAgent, moving its object straight toward its destination (no mesh, no obstacles).
using System;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		[SerializeField] float m_Speed = 3.5f;
		[SerializeField] float m_Acceleration = 8f;
		[SerializeField] float m_AngularSpeed = 120f;
		[SerializeField] float m_StoppingDistance;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		[SerializeField] float m_BaseOffset;
		[SerializeField] bool m_AutoBraking = true;
		[SerializeField] bool m_UpdatePosition = true;
		[SerializeField] bool m_UpdateRotation = true;
		[SerializeField] int m_AvoidancePriority = 50;
		Vector3 dest;
		bool hasDest, stopped;
		Vector3 vel;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
		public float angularSpeed { get { return m_AngularSpeed; } set { m_AngularSpeed = value; } }
		public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		public float baseOffset { get { return m_BaseOffset; } set { m_BaseOffset = value; } }
		public bool autoBraking { get { return m_AutoBraking; } set { m_AutoBraking = value; } }
		public bool updatePosition { get { return m_UpdatePosition; } set { m_UpdatePosition = value; } }
		public bool updateRotation { get { return m_UpdateRotation; } set { m_UpdateRotation = value; } }
		public int avoidancePriority { get { return m_AvoidancePriority; } set { m_AvoidancePriority = value; } }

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
		public void Stop() { stopped = true; vel = Vector3.zero; }
		public void Stop(bool stopUpdates) { Stop(); }
		public void Resume() { stopped = false; }
		public void ResetPath() { hasDest = false; vel = Vector3.zero; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; hasDest = false; vel = Vector3.zero; return true; }
		public bool hasPath { get { return hasDest; } }
		public bool pathPending { get { return false; } }
		public bool isOnNavMesh { get { return true; } }
		public bool isStopped { get { return stopped; } set { stopped = value; } }
		public Vector3 velocity { get { return vel; } set { vel = value; } }
		public Vector3 desiredVelocity { get { return vel; } }
		public Vector3 nextPosition { get { return transform.position; } set { } }
		public Vector3 steeringTarget { get { return destination; } }
		/// <summary>Distance to the destination on the ground (XZ) plane; 0 without a destination.</summary>
		public float remainingDistance
		{
			get
			{
				if (!hasDest) return 0f;
				Vector3 d = dest - transform.position; d.y = 0;
				return d.magnitude;
			}
		}

		// disabling or deactivating the agent drops its path
		internal void Disabled() { hasDest = false; stopped = false; vel = Vector3.zero; }

		// one frame: straight toward the destination on the XZ plane, at speed, stopping at stoppingDistance
		internal void Move(float dt)
		{
			vel = Vector3.zero;
			if (!enabledFlag || !hasDest || stopped || !m_UpdatePosition || dt <= 0f) return;
			Vector3 pos = transform.position;
			Vector3 d = dest - pos; d.y = 0;
			float left = d.magnitude - m_StoppingDistance;
			if (left <= 1e-5f) return;
			float step = Math.Min(m_Speed * dt, left);
			Vector3 dir = d / d.magnitude;
			transform.position = pos + dir * step;
			vel = dir * (step / dt);
			if (m_UpdateRotation) transform.rotation = Quaternion.LookRotation(dir);
		}
	}
}
