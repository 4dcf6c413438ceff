// Stand-in for UnityEngine's navigation (the Unity engine is not available here): there is no mesh; each
// frame, after Update, an agent moves straight toward its destination at its speed and turns to face it at
// its angular speed. Obstacles are plain data.
namespace UnityEngine
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float angularSpeed = 120f;
		public float acceleration = 8f;
		public float radius = 0.5f;
		public float height = 2f;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public Vector3 velocity;
		Vector3 target;
		bool hasTarget, stopped;

		public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
		public Vector3 destination {
			get { return hasTarget ? target : transform.position; }
			set { target = value; hasTarget = true; }
		}
		public void Stop () { stopped = true; }
		public void Resume () { stopped = false; }

		// Called by Host once a frame.
		internal static void MoveAll (float dt)
		{
			foreach (GameObject go in GameObject.all.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray ())
						if (c is NavMeshAgent a && a.enabled && !a.destroyed) a.Move (dt);
		}

		void Move (float dt)
		{
			Vector3 from = transform.position;
			if (!hasTarget || stopped || dt <= 0f || (target - from).sqrMagnitude == 0f) {
				velocity = Vector3.zero;
				return;
			}
			transform.position = Vector3.MoveTowards (from, target, speed * dt);
			velocity = (transform.position - from) / dt;
			Vector3 flat = new Vector3 (target.x - from.x, 0f, target.z - from.z);
			if (flat.sqrMagnitude < 1e-6f) return;
			Quaternion want = Quaternion.LookRotation (flat), rot = transform.rotation;
			float angle = 2f * Mathf.Rad2Deg * (float)System.Math.Acos (Mathf.Min (Mathf.Abs (Quaternion.Dot (rot, want)), 1f));
			transform.rotation = angle <= angularSpeed * dt ? want : Quaternion.Lerp (rot, want, angularSpeed * dt / angle);
		}
	}

	public class NavMeshObstacle : Behaviour
	{
		public bool carving;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}
}
