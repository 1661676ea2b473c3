// Stand-in for the Unity engine's objects and player loop: not Unity, with no rendering or physics.
// PlayerLoop, the stand-in's own entry, runs frames of the scripts' messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static void Destroy (Object obj) { PlayerLoop.doomed.Add (obj); }

		public static void DontDestroyOnLoad (Object target) { ((target as Component)?.gameObject ?? (GameObject)target).kept = true; }

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) { return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o && this == o; }
		public override int GetHashCode () { return base.GetHashCode (); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach (new Transform ());
			PlayerLoop.roots.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag (string tag) { return this.tag == tag; }

		/// <summary>
		/// Only Awake is sent, on the first activation; Unity also sends OnEnable on each
		/// activation and OnDisable on deactivation, which this stub never calls.
		/// </summary>
		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Wake ();
			else if (was && !value)
				PlayerLoop.Prune ();
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = Attach (new T ());
			if (activeInHierarchy)
				Wake ();
			return component;
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return default (T);
		}

		/// <summary>
		/// A method that no component has is skipped silently; Unity's SendMessage with this
		/// overload reports an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				(c as MonoBehaviour)?.Call (methodName, value);
		}

		T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		// Awake runs once, when the object is first active in the hierarchy.
		void Wake ()
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour b && !b.awoken && activeInHierarchy) {
					b.awoken = true;
					b.Call ("Awake");
				}
			foreach (Transform child in transform.children.ToArray ())
				if (child.gameObject.activeInHierarchy)
					child.gameObject.Wake ();
		}

		/// <summary>
		/// Only marks the object, its components and its children as destroyed; Unity would also
		/// send OnDestroy to their scripts.
		/// </summary>
		internal void Kill ()
		{
			destroyed = true;
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children)
				child.gameObject.Kill ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine (this, routine);
			PlayerLoop.routines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		internal bool Live { get { return enabled && this != null && gameObject.activeInHierarchy; } }

		// Messages are found by name, public or private, as Unity finds them.
		internal void Call (string message, params object[] args)
		{
			MethodInfo method = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// A plain field in world space: moving a parent leaves its children where they are, unlike
		/// Unity, where children follow their parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent { get; private set; }
		public int childCount { get { return children.Count; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }

		public Transform GetChild (int index) { return children [index]; }
		public int GetSiblingIndex () { return parent is null ? PlayerLoop.roots.IndexOf (gameObject) : parent.children.IndexOf (this); }

		public void SetParent (Transform newParent)
		{
			Detach ();
			parent = newParent;
			if (parent is null)
				PlayerLoop.roots.Add (gameObject);
			else
				parent.children.Add (this);
		}

		internal void Detach ()
		{
			if (parent is null)
				PlayerLoop.roots.Remove (gameObject);
			else
				parent.children.Remove (this);
		}

		public void Rotate (float x, float y, float z)
		{
			Vector3 e = eulerAngles;
			eulerAngles = new Vector3 ((e.x + x) % 360, (e.y + y) % 360, (e.z + z) % 360);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil (Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate (); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object wait;
		float until;
		int since;
		bool done;

		internal Coroutine (MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Stopped { get { return owner == null || !owner.gameObject.activeInHierarchy; } }

		// A wait is over on a later frame than the one it began in.
		internal bool Ready {
			get {
				if (PlayerLoop.frame <= since)
					return false;
				if (wait is WaitForSeconds)
					return Time.time >= until;
				if (wait is CustomYieldInstruction custom)
					return !custom.keepWaiting;
				return !(wait is Coroutine other) || other.done;
			}
		}

		internal void Step ()
		{
			if (!routine.MoveNext ()) {
				done = true;
				PlayerLoop.routines.Remove (this);
				return;
			}
			wait = routine.Current;
			since = PlayerLoop.frame;
			if (wait is WaitForSeconds w)
				until = Time.time + w.seconds;
		}
	}

	/// <summary>
	/// The stand-in's own entry. Frame runs one frame of the given length in real seconds: Start,
	/// FixedUpdate and Update of every live behaviour, the coroutines whose wait is over, then the
	/// frame end (destroyed objects go, a requested scene loads, pressed keys are released).
	/// </summary>
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<Object> doomed = new List<Object> ();
		internal static int frame;

		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject root in roots.ToArray ())
				Collect (root, behaviours);
			foreach (MonoBehaviour b in behaviours)
				if (b.Live && !b.started) {
					b.started = true;
					b.Call ("Start");
				}
			// FixedUpdate runs exactly once per frame, whatever the frame's length, and LateUpdate
			// is never sent; Unity runs FixedUpdate on a fixed time step, zero or more times a
			// frame.
			foreach (string message in new [] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in behaviours)
					if (b.Live && b.started)
						b.Call (message);
			foreach (Coroutine c in routines.ToArray ())
				if (routines.Contains (c) && c.Ready)
					c.Step ();

			foreach (Object obj in doomed.ToArray ())
				Remove (obj);
			doomed.Clear ();
			SceneManager.LoadPending ();
			Prune ();
			Input.pressed.Clear ();
		}

		/// <summary>Runs frames of 1/60 s for the span.</summary>
		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds * 60); i > 0; i--)
				Frame (1 / 60f);
		}

		/// <summary>Empties the scene and the engine's state, as a new process would have it.</summary>
		public static void Reset ()
		{
			foreach (GameObject root in roots.ToArray ())
				Remove (root);
			routines.Clear ();
			doomed.Clear ();
			Time.timeScale = 1;
			Time.time = 0;
			PlayerPrefs.DeleteAll ();
			SceneManager.Reset ();
		}

		static void Collect (GameObject obj, List<MonoBehaviour> into)
		{
			foreach (Component c in obj.components)
				if (c is MonoBehaviour b)
					into.Add (b);
			foreach (Transform child in obj.transform.children)
				Collect (child.gameObject, into);
		}

		internal static void Remove (Object obj)
		{
			if (obj is GameObject g) {
				g.transform.Detach ();
				g.Kill ();
			} else {
				((Component)obj).gameObject.components.Remove ((Component)obj);
				obj.destroyed = true;
			}
		}

		internal static void Prune ()
		{
			routines.RemoveAll (c => c.Stopped);
		}
	}
}
