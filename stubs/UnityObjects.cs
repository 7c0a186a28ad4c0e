// Stand-in for the Unity 4 engine (namespace UnityEngine): objects, game objects, components and
// messages, as far as the game's scripts use them. Nothing is drawn; Host runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object reads as null, as in the engine.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool inScene = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable on the object's
		/// behaviours, which this stub never calls.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy)
			{
				found.AddRange(components.OfType<T>());
				foreach (Transform child in transform.children.ToList()) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			// Unity runs the new behaviour's Awake at once when the object is active; this stub
			// leaves Awake to the next Host.Frame.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		/// <summary>
		/// Calls the named method (0 or 1 parameter, any visibility) on every component that has it;
		/// a number is converted to the parameter's numeric type. Inactive objects get nothing.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToList())
			{
				MethodInfo m = Host.FindMethod(c.GetType(), methodName);
				if (m == null || c.destroyed) continue;
				found = true;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = new object[ps.Length];
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					if (value == null) args[0] = t.IsValueType ? Activator.CreateInstance(t) : null;
					else if (value is IConvertible && t.IsPrimitive) args[0] = Convert.ChangeType(value, t);
					else args[0] = value;
				}
				Host.Call(c, m, args);
			}
			if (!found) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls the named method after delay seconds, unless this behaviour is destroyed first.</summary>
		public void Invoke(string methodName, float delay) { Host.invokes.Add(new Host.Pending(this, methodName, Time.time + delay)); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => (object)p.target == this && p.method == methodName); }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain world value: moving or re-parenting a parent never moves its
		/// children, as it does in Unity.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Transform mParent;
		internal List<Transform> children = new List<Transform>();

		/// <summary>As in the engine, a new parent keeps the world scale: the local scale is divided by the parent's.</summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 world = lossyScale;
				if ((object)mParent != null) mParent.children.Remove(this);
				mParent = value;
				if ((object)value != null) value.children.Add(this);
				Vector3 by = (object)value != null ? value.lossyScale : new Vector3(1, 1, 1);
				localScale = new Vector3(world.x / by.x, world.y / by.y, world.z / by.z);
			}
		}

		Vector3 lossyScale
		{
			get
			{
				Vector3 by = (object)mParent != null ? mParent.lossyScale : new Vector3(1, 1, 1);
				return new Vector3(localScale.x * by.x, localScale.y * by.y, localScale.z * by.z);
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	/// <summary>An orthographic camera looking along +z; rotation is not used.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1f;

		public static Camera main
		{
			get { return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
		}
	}

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		float mVolume = 1f;
		public bool mute;
		public bool isPlaying;
		public List<AudioClip> oneShots = new List<AudioClip>();

		public float volume { get { return mVolume; } set { mVolume = Mathf.Clamp01(value); } }
		public void Play() { isPlaying = true; Host.Say("music plays (" + name + ")"); }
		public void Stop() { isPlaying = false; Host.Say("music stops (" + name + ")"); }
		public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Both overloads do nothing, where Unity plays the clip.
		/// </summary>
		public void Play() { }
		public void Play(string animationName) { }
	}

	public class Texture2D : Object
	{
		public byte[] data;
		public Texture2D(int width, int height) { }
		/// <summary>
		/// The bytes are kept, not decoded: any non-empty array gives true and the size stays as
		/// made, while Unity decodes PNG or JPG, resizes the texture and returns false for bytes it
		/// cannot read.
		/// </summary>
		public bool LoadImage(byte[] bytes) { data = bytes; return bytes.Length > 0; }
	}

	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
