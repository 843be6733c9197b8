// Stand-in for the Unity engine (not Unity itself): a plain, text-only engine with only the members
// that the game's scripts call. Engine runs the frames that Unity's player loop would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return (object) o != null && !o.destroyed; }

		/// <summary>
		/// Takes effect at once in this stub, removing the object and its children mid-frame,
		/// whereas Unity delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object o)
		{
			if (o is GameObject g)
				g.Remove();
			else if (o is Component c && c.gameObject.components.Remove(c))
				c.destroyed = true;
		}

		/// <summary>A copy of the object with its components and children, as a root object.</summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			// The copy's scripts get Awake only on the next Engine.Frame, whereas Unity calls
			// Awake inside Instantiate. A Component passed as original throws a
			// NullReferenceException here, whereas Unity copies its GameObject.
			GameObject copy = (original as GameObject).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		/// <summary>
		/// Does nothing in this stub, unlike Unity, which keeps the object through a scene load;
		/// Engine.Clear removes it along with the rest.
		/// </summary>
		public static void DontDestroyOnLoad (Object o) { }

		public static T[] FindObjectsOfType<T> () { return Engine.Live<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			all.Add(this);
			transform = (Transform) AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (Type t in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(t);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>Activating calls Awake (the first time) and OnEnable on the scripts it brings to life.</summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Engine.Wake(GetComponentsInChildren<MonoBehaviour>().ToList());
		}

		public bool CompareTag (string value) { return tag == value; }

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T> () { return components.OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
				.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public T AddComponent<T> () where T : Component { return (T) AddComponent(typeof(T)); }

		public Component AddComponent (Type type)
		{
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>Calls the method on every script of the object; a number is converted to the parameter's type.</summary>
		public void SendMessage (string method, object value = null)
		{
			foreach (MonoBehaviour m in GetComponents<MonoBehaviour>())
				m.Call(method, value);
		}

		internal void Remove ()
		{
			foreach (Transform child in transform.children.ToList())
				child.gameObject.Remove();
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			transform.SetParent(null);
			all.Remove(this);
		}

		internal GameObject Clone (Transform parent)
		{
			GameObject copy = (GameObject) MemberwiseClone();
			copy.components = components.Select(c => c.Copy(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.children = new List<Transform>();
			copy.transform.parent = parent;
			all.Add(copy);
			foreach (Transform child in transform.children)
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }

		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T>(); }

		internal virtual Component Copy (GameObject owner)
		{
			Component c = (Component) MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine { public IEnumerator steps; public float at; public int frame; }

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal bool awoken, started;
		List<Routine> routines = new List<Routine>();
		List<(string method, float at, int frame)> invokes = new List<(string, float, int)>();

		public static void print (object message) { Console.WriteLine(message); }

		/// <summary>Runs at once up to the first yield; WaitForSeconds resumes it by Time.time.</summary>
		public void StartCoroutine (IEnumerator routine) { Resume(new Routine { steps = routine }); }

		public void StartCoroutine (string method) { StartCoroutine((IEnumerator) Call(method)); }

		public void Invoke (string method, float time) { invokes.Add((method, Time.time + time, Engine.frame)); }

		void Resume (Routine r)
		{
			routines.Remove(r);
			if (!r.steps.MoveNext())
				return;
			r.at = Time.time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
			r.frame = Engine.frame;
			routines.Add(r);
		}

		internal void RunDue ()
		{
			foreach (var i in invokes.Where(i => i.at <= Time.time && i.frame < Engine.frame).ToList())
			{
				invokes.Remove(i);
				Call(i.method);
			}
			foreach (Routine r in routines.Where(r => r.at <= Time.time && r.frame < Engine.frame).ToList())
				if (!destroyed)
					Resume(r);
		}

		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }

		/// <summary>Finds the method by name, private ones too, as the engine does for its messages.</summary>
		internal object Call (string method, object value = null)
		{
			Type type = GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo m))
				methods[(type, method)] = m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value is IConvertible && ps[0].ParameterType.IsPrimitive ? Convert.ChangeType(value, ps[0].ParameterType) : value };
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		internal override Component Copy (GameObject owner)
		{
			MonoBehaviour m = (MonoBehaviour) base.Copy(owner);
			m.awoken = m.started = false;
			m.routines = new List<Routine>();
			m.invokes = new List<(string, float, int)>();
			return m;
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the local position.</summary>
		public Transform parent
		{
			get { return _parent; }
			// Unity's parent setter keeps the world position and changes the local one instead;
			// this stub leaves localPosition as it was.
			set { _parent?.children.Remove(this); _parent = value; _parent?.children.Add(this); }
		}

		public void SetParent (Transform p) { parent = p; }

		/// <summary>The parent's position plus the local one; rotation and scale stay out of the sums.</summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) { rotation.eulerAngles += eulers; }

		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) { Rotate(new Vector3(x, y, z), relativeTo); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	/// <summary>The player loop, driven by the start and the tests: one call, one frame of 1/60 s.</summary>
	public static class Engine
	{
		internal static int frame;

		/// <summary>
		/// Unlike Unity, FixedUpdate runs exactly once per frame, after Update and the due
		/// coroutines, rather than on its own fixed timestep before Update.
		/// </summary>
		public static void Frame ()
		{
			frame++;
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			Wake(Scripts().Where(m => !m.awoken).ToList());
			foreach (MonoBehaviour m in Scripts())
				if (!m.started && m.Live) { m.started = true; m.Call("Start"); }
			foreach (MonoBehaviour m in Scripts())
				if (m.started && m.Live) m.Call("Update");
			foreach (MonoBehaviour m in Scripts())
				m.RunDue();
			foreach (MonoBehaviour m in Scripts())
				if (m.started && m.Live) m.Call("FixedUpdate");
			Physics2D.Step(Time.deltaTime);
		}

		public static void Run (float seconds)
		{
			for (int i = (int) Math.Round(seconds * 60); i > 0; i--)
				Frame();
		}

		/// <summary>Empties the scene, the clock and the input, for a new scene.</summary>
		public static void Clear ()
		{
			GameObject.all.Clear();
			Time.time = 0;
			frame = 0;
			Input.NextFrame();
			Input.NextFrame();
		}

		internal static List<T> Live<T> () { return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList(); }

		static List<MonoBehaviour> Scripts () { return Live<MonoBehaviour>(); }

		internal static void Wake (List<MonoBehaviour> scripts)
		{
			foreach (MonoBehaviour m in scripts.Where(m => !m.awoken))
			{
				m.awoken = true;
				m.Call("Awake");
			}
			foreach (MonoBehaviour m in scripts.Where(m => m.Live))
				m.Call("OnEnable");
		}
	}
}
