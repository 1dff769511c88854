// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): just the members the game's scripts and the example call,
// with a player loop (Player) that loads a scene and sends Awake, Start, Update and OnApplicationPause and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;

namespace UnityEngine {

	public static class Player {
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(IEnumerator routine, int frame, float at)> routines = new List<(IEnumerator, int, float)> ();
		static int frame;
		static float time;

		/// <summary>
		/// Awake and Start go to every object here, inactive ones too; Unity skips inactive objects
		/// until they are activated.
		/// </summary>
		public static void Load (Action build) {
			objects.Clear ();
			routines.Clear ();
			build ();
			Send ("Awake");
			Send ("Start");
		}

		public static void Frame (float deltaTime) {
			frame++;
			time += deltaTime;
			foreach (var obj in objects.ToArray ())
				if (obj.activeSelf)
					obj.SendMessage ("Update");
			foreach (var r in routines.ToArray ())
				if (r.frame < frame && r.at <= time) {
					routines.Remove (r);
					Run (r.routine);
				}
		}

		public static void Pause (bool paused) {
			Send ("OnApplicationPause", paused);
		}

		internal static void Run (IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((routine, frame, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
		}

		internal static void Later (Action callback) {
			Run (Next (callback));
		}

		static IEnumerator Next (Action callback) {
			yield return null;
			callback ();
		}

		static void Send (string message, params object[] args) {
			foreach (var obj in objects.ToArray ())
				obj.SendMessage (message, args);
		}
	}

	public class Object {
		public string name;

		public static GameObject Instantiate (GameObject original) {
			var copy = new GameObject (original.name);
			copy.SetActive (original.activeSelf);
			foreach (var component in original.components) {
				var clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			return copy;
		}

		public static T[] FindObjectsOfType<T> () {
			return Player.objects.SelectMany (o => o.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			Player.objects.Add (this);
		}

		public static GameObject Find (string name) {
			return Player.objects.Find (o => o.name == name);
		}

		/// <summary>
		/// Only sets the flag; Unity would also send OnEnable or OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, params object[] args) {
			foreach (var component in components.ToArray ())
				component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (component, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator routine) {
			Player.Run (routine);
		}
	}

	public class ParticleEmitter : Component {
		public bool emit;
	}

	public struct Color {
		public float a;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public enum RuntimePlatform { Android }

	public enum SystemLanguage { English }

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;

		/// <summary>
		/// Only logs here; Unity would open the URL.
		/// </summary>
		public static void OpenURL (string url) {
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();

		public static bool HasKey (string key) {
			return prefs.ContainsKey (key);
		}

		public static string GetString (string key, string defaultValue) {
			return prefs.TryGetValue (key, out var value) ? value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue) {
			return int.Parse (GetString (key, defaultValue.ToString ()));
		}

		/// <summary>
		/// Each set rewrites the file at once, while Unity writes PlayerPrefs to disk only on Save
		/// or quit.
		/// </summary>
		public static void SetString (string key, string value) {
			prefs [key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static void InitState (int seed) {
			random = new System.Random (seed);
		}

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed size here, unlike Unity's actual screen.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	public class WWW {
		/// <summary>
		/// Only logs the URL; unlike Unity's WWW, no request is sent.
		/// </summary>
		public WWW (string url) {
			Debug.Log ("GET " + url);
		}

		public static string EscapeURL (string s) {
			return WebUtility.UrlEncode (s ?? string.Empty);
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Color color;
	}
}
