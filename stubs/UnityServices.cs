// Stand-in for the Unity 4 engine (namespace UnityEngine): value types, input, time, screen,
// application, PlayerPrefs (kept in a plain file) and the small statics the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
		public static bool operator !=(Rect a, Rect b) { return !(a == b); }
		public override bool Equals(object o) { return o is Rect && this == (Rect)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active box collider ahead of the ray (which runs along +z) that holds it.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject o in Host.objects.Where(g => g.activeInHierarchy))
			{
				foreach (BoxCollider b in o.components.OfType<BoxCollider>().Where(b => b.enabled))
				{
					Vector3 p = o.transform.position;
					float cx = p.x + b.center.x, cy = p.y + b.center.y, dz = p.z + b.center.z - ray.origin.z;
					// Unlike Unity, which casts along ray.direction and can hit any collider type,
					// this stub never reads the direction and only finds enabled BoxColliders
					// whose x and y extents contain the ray's origin, measuring distance along z
					// alone.
					if (Math.Abs(ray.origin.x - cx) <= b.size.x / 2 && Math.Abs(ray.origin.y - cy) <= b.size.y / 2 && dz >= 0 && dz <= distance && dz < best)
					{
						best = dz;
						hit.collider = b;
					}
				}
			}
			return hit.collider != null;
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
	public enum SystemLanguage { English, Japanese }

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Clamp01(float v) { return v < 0 ? 0 : v > 1 ? 1 : v; }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed 1/60 s unless a caller assigns it, whereas Unity measures deltaTime from
		/// each frame's real duration.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static float time;
	}

	/// <summary>The host sets what is pressed for each frame.</summary>
	public static class Input
	{
		public static bool mouseButton;
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touches.Count) throw new ArgumentException("Index out of bounds.");
			return touches[index];
		}
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>From the setting SYSTEM_LANGUAGE (English or Japanese); English by default.</summary>
		public static SystemLanguage systemLanguage = Enum.TryParse(Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE"), true, out SystemLanguage l) ? l : SystemLanguage.English;
		public static string loadedLevelName = "";
		public static bool quitting;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void Quit() { quitting = true; PlayerPrefs.Save(); Host.Say("Application.Quit"); }
		/// <summary>
		/// This only logs the address through Host.Say, unlike Unity, which hands the URL to the
		/// system to open.
		/// </summary>
		public static void OpenURL(string url) { Host.Say("OpenURL " + url); }
	}

	/// <summary>Kept in a plain file, a "key TAB I|S TAB value" line each, at the path the setting PLAYERPREFS_FILE gives.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		public static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] f = line.Split('\t');
							if (f.Length == 3) values[f[0]] = f[1] == "I" ? (object)int.Parse(f[2]) : f[2];
						}
					}
				}
				return values;
			}
		}

		/// <summary>Forgets what is in memory; the next read loads the file again.</summary>
		public static void Reload() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "I" : "S") + "\t" + kv.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Say("Debug.Log " + message); }
	}
}
