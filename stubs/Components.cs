// Stand-in for Unity's built-in components (navigation, physics, animation, audio, lights and UI),
// not Unity's code: only the members the game's scripts call, doing their work in the plainest way.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Moves straight toward its destination on the stand-in loop; Stop holds it until Resume.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public float stoppingDistance;
		Vector3? destination;
		bool stopped;

		public Vector3 velocity { get; private set; }
		public bool pathPending { get { return false; } }
		public bool hasPath { get { return remainingDistance > 0; } }
		public float remainingDistance { get { return destination == null ? 0 : Vector3.Distance(transform.position, destination.Value); } }

		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Move()
		{
			Vector3 start = transform.position;
			if (!stopped && destination != null)
			{
				Vector3 way = destination.Value - start;
				float length = speed * Time.deltaTime;
				transform.position = way.magnitude <= length ? destination.Value : start + way.normalized * length;
			}
			velocity = Time.deltaTime > 0 ? (transform.position - start) * (1 / Time.deltaTime) : Vector3.zero;
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	// The walkable surface is the plane y = 0.
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return Math.Abs(sourcePosition.y) <= maxDistance;
		}
	}

	// Every collider is a sphere of radius at its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest active collider within maxDistance; one the ray starts inside is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (var collider in Engine.Active<Collider>())
			{
				Vector3 m = ray.origin - collider.transform.position;
				float b = m.x * ray.direction.x + m.y * ray.direction.y + m.z * ray.direction.z;
				float c = m.sqrMagnitude - collider.radius * collider.radius;
				if (c <= 0 || b * b - c < 0) continue;
				float distance = -b - (float)Math.Sqrt(b * b - c);
				if (distance >= 0 && distance <= nearest)
				{
					nearest = distance;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, collider = collider };
				}
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>
	/// Keeps the parameters set on it. states stands in for the controller asset: the state is that
	/// of the first parameter in the table that is true, else "Idle".
	/// </summary>
	public class Animator : Behaviour
	{
		public (string parameter, string state)[] states = { };
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			foreach (var entry in states)
				if (parameters.TryGetValue(entry.parameter, out bool on) && on) return new AnimatorStateInfo(entry.state);
			return new AnimatorStateInfo("Idle");
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		public AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state == name; }
	}

	// Legacy animation: remembers the clip last crossfaded to.
	public class Animation : Behaviour
	{
		string playing;

		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object { }

	// The speaker is a log line naming the object and the clip; isPlaying stays false, as after PlayOneShot.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;

		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Debug.Log(name + " plays " + clip.name); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class MeshRenderer : Behaviour { }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour { }

	public class Scrollbar : Behaviour
	{
		public float size = 1;
	}
}
