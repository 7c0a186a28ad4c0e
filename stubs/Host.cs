// Stand-in for the Unity 4 engine's player loop (namespace UnityEngine): keeps the scene's objects,
// runs Awake, Start, Update and LateUpdate each frame, Invoke and Destroy with their delays, clones
// for Instantiate, and loads scenes through the builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Pending
		{
			public Object target; public string method; public float due;
			public Pending(Object target, string method, float due) { this.target = target; this.method = method; this.due = due; }
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Pending> destroys = new List<Pending>();
		internal static string pendingLevel;

		/// <summary>A builder for each scene name: it makes that scene's objects.</summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>The loaded scene's NGUI buttons: the object that shows them and what their onClick does.</summary>
		public static Dictionary<string, KeyValuePair<GameObject, Action>> buttons = new Dictionary<string, KeyValuePair<GameObject, Action>>();
		/// <summary>Prints scene loads, label changes and messages when set.</summary>
		public static bool echo;
		/// <summary>Exceptions that scripts threw; the engine logs them and goes on.</summary>
		public static List<Exception> errors = new List<Exception>();

		/// <summary>The scene's objects, in the order they were made.</summary>
		public static List<GameObject> Objects() { return objects.ToList(); }

		public static void Say(string text)
		{
			if (echo) Console.WriteLine(string.Format("[{0,7:0.00}] {1}", Time.time, text));
		}

		/// <summary>Starts afresh: no objects, time 0, nothing pressed, PlayerPrefs read again from their file.</summary>
		public static void Reset()
		{
			objects.Clear(); invokes.Clear(); destroys.Clear(); buttons.Clear(); errors.Clear();
			pendingLevel = null; Time.time = 0; Application.quitting = false;
			Input.mouseButton = false; Input.touches.Clear(); Input.keys.Clear();
			PlayerPrefs.Reload();
		}

		/// <summary>Takes an object and its children out of the scene: a prefab, which never runs.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void LoadLevel(string name)
		{
			foreach (GameObject o in objects.ToList()) Kill(o);
			objects.Clear(); invokes.Clear(); destroys.Clear(); buttons.Clear();
			Application.loadedLevelName = name;
			Say("scene " + name);
			scenes[name]();
		}

		public static void Press(string button)
		{
			KeyValuePair<GameObject, Action> b;
			if (!buttons.TryGetValue(button, out b)) Say("no button " + button + " here");
			else if (!b.Key.activeInHierarchy) Say("button " + button + " is not shown");
			else Guard(b.Value);
		}

		/// <summary>One frame: lifecycle calls, due invokes and destroys, then a pending scene load.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Live().Where(b => !b.awoken)) { b.awoken = true; Lifecycle(b, "Awake"); }
			foreach (MonoBehaviour b in Live().Where(b => b.enabled && !b.started)) { b.started = true; Lifecycle(b, "Start"); }
			foreach (string step in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in Live().Where(b => b.started)) if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Lifecycle(b, step);
			foreach (Pending p in invokes.Where(p => p.due <= Time.time + 0.0001f).ToList())
			{
				invokes.Remove(p);
				if (!p.target.destroyed) Call(p.target, FindMethod(p.target.GetType(), p.method), new object[0]);
			}
			foreach (Pending p in destroys.Where(p => p.due <= Time.time + 0.0001f).ToList())
			{
				destroys.Remove(p);
				Kill(p.target);
			}
			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadLevel(name);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed).ToList();
		}

		static void Lifecycle(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m != null && m.GetParameters().Length == 0) Call(b, m, new object[0]);
		}

		static Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methodCache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methodCache[key] = m;
			return m;
		}

		internal static void Call(object target, MethodInfo m, object[] args)
		{
			if (m != null) Guard(() => m.Invoke(target, args));
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				errors.Add(inner);
				Console.Error.WriteLine(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) destroys.Add(new Pending(obj, null, Time.time + t));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (obj is Component)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}

		/// <summary>
		/// Clones the whole hierarchy; every GameObject or Component reference of the clone that
		/// pointed into the original's hierarchy points at the matching clone. Public fields (and all
		/// fields of the stand-in's own types) are copied, as the engine copies serialized fields.
		/// </summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<object, object> kv in map.ToList())
			{
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			GameObject c = new GameObject(g.name) { tag = g.tag, active = g.active };
			map[g] = c;
			map[g.transform] = c.transform;
			c.transform.position = g.transform.position;
			c.transform.rotation = g.transform.rotation;
			c.transform.parent = parent;
			c.transform.localScale = g.transform.localScale;
			foreach (Component comp in g.components.Where(x => !(x is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(comp.GetType(), true);
				n.gameObject = c;
				c.components.Add(n);
				map[comp] = n;
			}
			foreach (Transform child in g.transform.children) CopyTree(child.gameObject, c.transform, map);
			return c;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool ours = t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsPublic || (ours && f.Name != "awoken" && f.Name != "started")) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			object r;
			if (v is Object && map.TryGetValue(v, out r)) return r;
			Array a = v as Array;
			if (a == null) return v;
			Array b = (Array)a.Clone();
			if (a.Rank == 1) for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
			return b;
		}
	}
}
