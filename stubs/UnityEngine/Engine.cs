// Stand-in for the Unity engine's values, components and services that the scripts use: not Unity.
// Nothing is drawn, simulated or heard; the log stands for the screen, the vibrator and the browser.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
		}

		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Holds Euler angles only.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color black = new Color { a = 1 };
	}

	public sealed class SerializeField : Attribute { }

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		public Collision (GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public class Animator : Behaviour { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = clip != null; paused = false; }
		public void Stop () { isPlaying = paused = false; }
		public void Pause () { paused = isPlaying; isPlaying = false; }
		public void UnPause () { isPlaying = paused; paused = false; }
		/// <summary>
		/// Only logs the clip's name; Unity plays the clip once on this source, alongside its
		/// current clip.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { Debug.Log ("Sound: " + clip.name); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	// In memory, for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object value) ? (int)value : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object value) ? (string)value : defaultValue; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static void DeleteAll () { values.Clear (); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode> ();

		public static bool GetKeyDown (KeyCode key) { return pressed.Contains (key); }

		/// <summary>The stand-in's own: the key is down in the next frame.</summary>
		public static void Press (KeyCode key) { pressed.Add (key); }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		/// <summary>
		/// Only logs the path and returns; on a handheld device Unity plays the movie full screen
		/// and pauses the game until it ends or is cancelled.
		/// </summary>
		public static void PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode) { Debug.Log ("Movie: " + path); }
		public static void Vibrate () { Debug.Log ("Vibrate"); }
	}

	public static class Application
	{
		public static string identifier = "com.example.police";
		/// <summary>
		/// Only logs the address; Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL (string url) { Debug.Log ("Open URL: " + url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex { get; internal set; }
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager
	{
		static Scene active;
		static int? pending;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () { return active; }

		// Takes effect at the end of the frame.
		public static void LoadScene (int sceneBuildIndex) { pending = sceneBuildIndex; }

		// Every root object not kept goes; sceneLoaded's handlers build the new scene.
		internal static void LoadPending ()
		{
			while (pending is int index) {
				pending = null;
				foreach (GameObject root in PlayerLoop.roots.ToArray ())
					if (!root.kept)
						PlayerLoop.Remove (root);
				active.buildIndex = index;
				sceneLoaded?.Invoke (active, LoadSceneMode.Single);
			}
		}

		internal static void Reset ()
		{
			active = default (Scene);
			pending = null;
			sceneLoaded = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
}
