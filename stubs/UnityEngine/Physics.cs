// Stand-in for the Unity engine (not Unity): plain physics. Gravity and velocity move rigidbodies,
// colliders are spheres, nav agents walk in a straight line. No real physics.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;

		// Mass 1: a force changes the velocity by force x frame time.
		public void AddForce(Vector3 force) { velocity = velocity + force * Time.deltaTime; }

		// Pushes away from the explosion (its origin moved down by upwardsModifier), weaker with
		// distance, not at all past the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
		{
			float distance = Vector3.Distance(transform.position, explosionPosition);
			if (distance > explosionRadius) return;
			Vector3 away = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			velocity = velocity + away * (explosionForce * (1 - distance / explosionRadius) * (mode == ForceMode.Impulse ? 1 : Time.deltaTime));
		}

		internal void Step()
		{
			if (constraints != RigidbodyConstraints.None) return;
			if (useGravity) velocity = velocity + new Vector3(0, -9.81f, 0) * Time.deltaTime;
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		internal bool Touches(Vector3 point, float range) { return Vector3.Distance(transform.position, point) <= radius + range; }
	}

	public class Collision
	{
		public GameObject gameObject { get; }

		internal Collision(Collider other) { gameObject = other.gameObject; }
	}

	public static class Physics
	{
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Live().FindAll(c => c.Touches(position, radius)).ToArray();
		}

		// The enabled colliders of active scene objects.
		internal static List<SphereCollider> Live()
		{
			var live = new List<SphereCollider>();
			foreach (GameObject o in GameObject.scene)
				if (o.activeInHierarchy && o.GetComponent<SphereCollider>() is SphereCollider c && c.enabled) live.Add(c);
			return live;
		}
	}

	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		public float acceleration = 8f;
		Vector3 destination;
		bool going;

		public Vector3 desiredVelocity => going ? (destination - transform.position).normalized * speed : Vector3.zero;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			going = true;
			return true;
		}

		public void Stop() { going = false; }
		public void Resume() { going = true; }

		// Walks straight toward the destination at speed.
		internal void Step()
		{
			Vector3 left = destination - transform.position;
			float step = speed * Time.deltaTime;
			if (going) transform.position = left.magnitude <= step ? destination : transform.position + left * (step / left.magnitude);
		}
	}
}
