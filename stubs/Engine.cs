// Stand-in for the Unity engine: the scene, the frame loop, messages and coroutines, and the host's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// What Unity does around the scripts: builds a scene, wakes and starts its behaviours, runs
	/// frames of 1/30 s, resumes coroutines, moves rigidbodies and reports triggers. The host
	/// registers the scenes and drives it.
	/// </summary>
	public static class Engine
	{
		internal const float FrameTime = 1f / 30f;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static List<GameObject> objects = new List<GameObject>();
		static bool building;
		static int pendingLevel = -1;
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		/// <summary>Registers a scene's builder; scenes are numbered in the order they are added.</summary>
		public static void AddScene(string name, Action build)
		{
			scenes.RemoveAll(s => s.Key == name);
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }
		internal static int SceneCount { get { return scenes.Count; } }

		/// <summary>Loads the named scene now.</summary>
		public static void Begin(string name)
		{
			pendingLevel = -1;
			Application.LoadLevel(name);
			if (pendingLevel >= 0)
				Load(pendingLevel);
		}

		internal static void RequestLoad(int index) { pendingLevel = index; }

		static void Load(int index)
		{
			pendingLevel = -1;
			// Unloading calls no OnDisable or OnDestroy on the old scene's behaviours, as Unity
			// does; here their coroutines are only stopped and their objects dropped.
			foreach (GameObject go in objects)
			{
				go.inScene = false;
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
					mb.StopAllCoroutines();
			}
			objects = new List<GameObject>();
			touching.Clear();
			Application.loadedLevel = index;
			Application.loadedLevelName = scenes[index].Key;
			Debug.Log("scene " + scenes[index].Key);
			building = true;
			try
			{
				scenes[index].Value();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					Wake(go);
		}

		internal static void Register(GameObject go)
		{
			go.inScene = true;
			objects.Add(go);
		}

		/// <summary>Takes go and its children out of the scene, to serve as a prefab for Instantiate.</summary>
		public static void Prefab(GameObject go)
		{
			foreach (GameObject o in go.transform.Tree())
			{
				o.inScene = false;
				objects.Remove(o);
			}
		}

		/// <summary>A finger goes down at the screen point; it stays until Release.</summary>
		public static void Touch(float x, float y)
		{
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
		}

		/// <summary>Every finger lifts: Ended for one frame, then gone.</summary>
		public static void Release()
		{
			for (int i = 0; i < Input.touches.Count; i++)
			{
				Touch t = Input.touches[i];
				t.phase = TouchPhase.Ended;
				Input.touches[i] = t;
			}
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
				Frame();
		}

		/// <summary>One frame: Start, Update, coroutines, physics and triggers, then a requested scene load; true when a scene was loaded.</summary>
		public static bool Frame()
		{
			Time.frameCount++;
			Time.realTime += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;

			foreach (MonoBehaviour mb in Live())
				if (mb.enabled && !mb.started && Live(mb))
				{
					mb.started = true;
					object result = Call(mb, "Start", null);
					if (result is IEnumerator)
						mb.StartCoroutine((IEnumerator)result);
				}
			// Unlike Unity, this loop never calls FixedUpdate, LateUpdate, OnEnable or OnDisable
			// on any behaviour.
			foreach (MonoBehaviour mb in Live())
				if (mb.enabled && mb.started && Live(mb))
					Call(mb, "Update", null);
			foreach (MonoBehaviour mb in Live())
				foreach (Coroutine co in mb.coroutines.ToArray())
					if (!co.done && Live(mb) && Ready(co))
						Step(co);
			foreach (MonoBehaviour mb in Live())
				mb.coroutines.RemoveAll(co => co.done);
			// Bodies move once per frame by the frame's scaled delta, not in fixed physics steps
			// as in Unity.
			Physics.Move(Time.deltaTime);
			Triggers();

			for (int i = Input.touches.Count - 1; i >= 0; i--)
			{
				Touch t = Input.touches[i];
				if (t.phase == TouchPhase.Ended)
					Input.touches.RemoveAt(i);
				else
				{
					t.phase = TouchPhase.Stationary;
					Input.touches[i] = t;
				}
			}
			if (pendingLevel < 0)
				return false;
			Load(pendingLevel);
			return true;
		}

		/// <summary>OnApplicationQuit to every script of the loaded scene.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Live())
				Call(mb, "OnApplicationQuit", null);
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeSelf)
					all.AddRange(go.components.OfType<MonoBehaviour>());
			return all;
		}

		static bool Live(MonoBehaviour mb) { return mb.gameObject.inScene && mb.gameObject.activeSelf; }

		static bool Ready(Coroutine co)
		{
			if (co.wait is WaitForSeconds)
				return Time.now >= co.until - 1e-6 && Time.frameCount > co.frame;
			if (co.wait is WWW)
				return ((WWW)co.wait).isDone;
			if (co.wait is Coroutine)
				return ((Coroutine)co.wait).done;
			return Time.frameCount > co.frame;
		}

		internal static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Report(e);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = Time.frameCount;
			if (co.wait is WaitForSeconds)
				co.until = Time.now + ((WaitForSeconds)co.wait).seconds;
		}

		/// <summary>Awake on every behaviour of go, once, the first time it is active in the scene.</summary>
		internal static void Wake(GameObject go)
		{
			if (go.awoken || building || !go.inScene)
				return;
			go.awoken = true;
			foreach (Component c in go.components.ToArray())
				Wake(c);
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour)
				Call((MonoBehaviour)c, "Awake", null);
		}

		internal static void SetActive(List<GameObject> tree, bool state)
		{
			foreach (GameObject go in tree)
			{
				go.activeSelf = state;
				if (!state)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>())
						mb.StopAllCoroutines();
			}
			if (state)
				foreach (GameObject go in tree)
					Wake(go);
		}

		/// <summary>The method of that name and parameter count, public or not, declared on type or a base.</summary>
		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(All))
					if (m.Name == name && m.GetParameters().Length == parameters)
						return m;
			return null;
		}

		static object Call(MonoBehaviour mb, string name, object[] args)
		{
			MethodInfo m = Method(mb.GetType(), name, args == null ? 0 : args.Length);
			return m == null ? null : Invoke(mb, m, args);
		}

		static object Invoke(Component target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		/// <summary>An exception in a script is printed, as Unity's console shows it, and the frame goes on.</summary>
		static void Report(Exception e)
		{
			string where = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Debug.Log("error: " + e.GetType().Name + ": " + e.Message + " " + where);
		}

		/// <summary>
		/// Calls methodName, public or not, on every behaviour of go: with a value, the overload of one
		/// parameter that takes it, else the one without parameters.
		/// </summary>
		internal static void Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeSelf)
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				{
					MethodInfo m = null;
					if (hasValue)
					{
						m = Method(mb.GetType(), methodName, 1);
						if (m != null && value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
							m = null;
					}
					object[] args = m != null ? new object[] { value } : null;
					if (m == null)
						m = Method(mb.GetType(), methodName, 0);
					if (m == null)
						continue;
					received = true;
					object result = Invoke(mb, m, args);
					if (result is IEnumerator)
						mb.StartCoroutine((IEnumerator)result);
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("error: SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Unlike Unity, any two active colliders that overlap as spheres count, with no trigger
		/// flag or rigidbody needed, and only OnTriggerEnter is sent; OnTriggerStay and
		/// OnTriggerExit never are.
		/// </summary>
		static void Triggers()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in objects)
				if (go.activeSelf)
					colliders.AddRange(go.components.OfType<Collider>());
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add(Tuple.Create(a, b));
				}
			HashSet<Tuple<Collider, Collider>> before = touching;
			touching = now;
			foreach (Tuple<Collider, Collider> pair in now)
				if (!before.Contains(pair))
				{
					Send(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2, true, SendMessageOptions.DontRequireReceiver);
					Send(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1, true, SendMessageOptions.DontRequireReceiver);
				}
		}

		/// <summary>
		/// Instantiate: copies original's object with its children and components into the scene;
		/// fields that point inside the copied objects point at the copies.
		/// </summary>
		internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject root = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(root, null, map);
			// Unity copies only serialized fields, but this copies every field not marked
			// NonSerialized, private ones included, and a reference to anything but an engine
			// object or an array, such as a List, is shared with the original rather than cloned.
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component)
					for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(All))
							if (!f.IsDefined(typeof(NonSerializedAttribute), false))
								f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf)
				foreach (GameObject go in copy.transform.Tree())
					if (go.activeSelf)
						Wake(go);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject { name = source.name, tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			Register(go);
			map[source] = go;
			foreach (Component c in source.components)
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			go.transform.parentT = parent;
			if (parent != null)
				parent.children.Add(go.transform);
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static object Map(object value, Dictionary<Object, Object> map)
		{
			if (value is Object && map.ContainsKey((Object)value))
				return map[(Object)value];
			if (value is Array)
			{
				Array copy = (Array)((Array)value).Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Map(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public static class Time
	{
		internal static double now;
		internal static double realTime;

		/// <summary>Scaled time since the program started.</summary>
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
		/// <summary>
		/// Internal here, so scripts cannot read it, though Unity's Time.frameCount is public.
		/// </summary>
		internal static int frameCount { get; set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0)
				Debug.Log("error: Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.RequestLoad(index);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneCount)
				Debug.Log("error: Level " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.RequestLoad(index);
		}

		/// <summary>
		/// Returns nothing, whereas Unity's LoadLevelAsync returns an AsyncOperation that can be
		/// yielded; here it is the same as LoadLevel.
		/// </summary>
		public static void LoadLevelAsync(string name) { LoadLevel(name); }

		/// <summary>
		/// Only prints the URL; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("open " + url); }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static List<Touch> touches = new List<Touch>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, unlike Unity, which reports the actual screen or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>Editor only: nothing.</summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Gizmos
	{
		/// <summary>Editor only: nothing.</summary>
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PlayMode { StopAll }
	public enum WrapMode { Default, Loop }
	/// <summary>
	/// Unity also has Moved and Canceled; a touch here never moves once it is down.
	/// </summary>
	public enum TouchPhase { Began, Stationary, Ended }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
