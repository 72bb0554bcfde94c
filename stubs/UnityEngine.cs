// Stand-in for Unity's engine core (UnityEngine.dll), not Unity's code: a plain frame loop with
// objects, components, messages and coroutines, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		// False once destroyed, as Unity's own check.
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// A copy of the GameObject (or the component's GameObject), its components and children.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = Copy(source, source.name + "(Clone)", null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.components.First(c => c.GetType() == original.GetType());
		}

		static GameObject Copy(GameObject source, string name, Transform parent)
		{
			var copy = new GameObject(name) { tag = source.tag, active = source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.rotation = source.transform.rotation;
			foreach (var c in source.components.Where(c => !(c is Transform)))
			{
				// MemberwiseClone copies fields shallowly, so a field pointing at an object inside
				// the original still points there in the copy, where Unity redirects such
				// references to the matching part of the clone.
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				clone.awoken = clone.started = false;
				copy.components.Add(clone);
			}
			foreach (var child in source.Children()) Copy(child, child.name, copy.transform);
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is Transform replacement)
			{
				// A RectTransform takes the place of the plain Transform.
				replacement.parent = transform.parent;
				replacement.localPosition = transform.localPosition;
				replacement.rotation = transform.rotation;
				components.Remove(transform);
				transform = replacement;
			}
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return InChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return InChildren<T>().ToArray(); }

		IEnumerable<T> InChildren<T>() { return Family().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()); }

		internal List<GameObject> Children() { return Engine.objects.Where(g => g.transform.parent == transform).ToList(); }

		internal IEnumerable<GameObject> Family() { return new[] { this }.Concat(Children().SelectMany(c => c.Family())); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			// Behaviours receive the message even while their object is inactive, unlike Unity,
			// which sends no messages to inactive objects.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		// Runs the routine at once up to its first yield, as Unity does.
		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine, false); }

		// Stops the calling coroutine too; Invokes go on.
		public void StopAllCoroutines()
		{
			foreach (var r in Engine.routines.Where(r => r.owner == this && !r.invoke)) r.stopped = true;
			Engine.routines.RemoveAll(r => r.stopped);
		}

		public void Invoke(string methodName, float time) { Engine.StartRoutine(this, Later(methodName, time), true); }

		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}
	}

	public class Transform : Component
	{
		GameObject parentObject;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentObject == null ? null : parentObject.transform; }
			set { parentObject = value == null ? null : value.gameObject; }
		}

		// A child's position follows its parent's; rotation is not passed down.
		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0)
				rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class RectTransform : Transform { }

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public bool invoke, stopped;
		public int frame;
		public float due;
	}

	/// <summary>The host's side of the stand-in: the frame loop that Unity's player runs.</summary>
	public static class Engine
	{
		public static float step = 0.02f;
		public static bool quit;
		internal static int frameCount;
		// The scene builders that LoadLevel runs, by level index.
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static int? levelToLoad;

		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			scenes.Clear();
			levelToLoad = null;
			quit = false;
			frameCount = 0;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
			Random.Seed();
			Input.Clear();
			PlayerPrefs.values.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step) && !quit; i++) Frame();
		}

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			// Awake waits for the next Frame here, whereas Unity calls it from AddComponent at
			// once on an active object.
			var fresh = Active<MonoBehaviour>().Where(b => !b.awoken).ToList();
			foreach (var b in fresh) { b.awoken = true; Call(b, "Awake"); }
			foreach (var b in Active<MonoBehaviour>().Where(b => b.awoken && b.enabled && !b.started)) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here; Unity runs it as many times as fixed
			// timesteps have passed, which can be none or several.
			foreach (var b in Active<MonoBehaviour>().Where(b => b.enabled && b.started)) Call(b, "FixedUpdate");
			foreach (var b in Active<MonoBehaviour>().Where(b => b.enabled && b.started)) Call(b, "Update");
			foreach (var agent in Active<NavMeshAgent>()) agent.Move();
			foreach (var r in routines.ToList())
				if (!r.stopped && frameCount > r.frame && Time.time >= r.due && r.owner.gameObject.activeInHierarchy) Step(r);
			foreach (var o in doomed.ToList()) Remove(o);
			doomed.Clear();
			Input.EndFrame();
			if (levelToLoad != null)
			{
				foreach (var g in objects.ToList()) Remove(g);
				Application.loadedLevel = levelToLoad.Value;
				levelToLoad = null;
				if (scenes.TryGetValue(Application.loadedLevel, out var build)) build();
			}
		}

		internal static List<T> Active<T>() { return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

		static void Remove(Object o)
		{
			if (o is GameObject g)
			{
				foreach (var member in g.Family().ToList())
				{
					member.destroyed = true;
					member.components.ForEach(c => c.destroyed = true);
					objects.Remove(member);
				}
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			routines.RemoveAll(r => r.owner.destroyed);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, bool invoke)
		{
			var r = new Routine { owner = owner, body = body, invoke = invoke };
			routines.Add(r);
			Step(r);
		}

		// null resumes next frame, WaitForSeconds after that much game time.
		static void Step(Routine r)
		{
			if (!r.body.MoveNext() || r.stopped) { routines.Remove(r); return; }
			r.frame = frameCount;
			r.due = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		// Engine messages are found by name, private ones included.
		internal static bool Call(object target, string methodName, object value = null)
		{
			var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
