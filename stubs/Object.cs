// Stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Copies the object of original with its children and components, in the loaded scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Copy(original, position, rotation);
		}

		/// <summary>
		/// Gives the bare name, whereas Unity adds the type in parentheses, as in "name
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelf = true;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool inScene;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Register(this);
		}

		internal GameObject() { }

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		/// <summary>This object's own flag, as in Unity 3: its children keep theirs.</summary>
		public bool active
		{
			get { return activeSelf; }
			set { Engine.SetActive(new List<GameObject> { this }, value); }
		}

		public void SetActiveRecursively(bool state)
		{
			Engine.SetActive(transform.Tree(), state);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (awoken && activeSelf)
				Engine.Wake(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.Send(this, methodName, value, true, options); }

		/// <summary>The active object of the loaded scene with that name, or null.</summary>
		public static GameObject Find(string name)
		{
			// The name is compared whole, whereas Unity's Find reads a slash as a path through the
			// hierarchy.
			foreach (GameObject go in Engine.objects)
				if (go.activeSelf && go.name == name)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal object wait;
		internal double until;
		internal int frame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool started;
		[NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs routine up to its first yield now, then on in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine };
			coroutines.Add(co);
			Engine.Step(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in coroutines)
				co.done = true;
			coroutines.Clear();
		}

		/// <summary>Nothing is ever scheduled with Invoke, so there is nothing to cancel.</summary>
		public void CancelInvoke(string methodName) { }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;

		/// <summary>
		/// Positions here ignore scale; this stub has no localScale, which Unity's Transform has.
		/// </summary>
		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.position + parentT.rotation * localPos; }
			set { localPos = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentT != null)
					parentT.children.Remove(this);
				parentT = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-5f)
				rotation = Quaternion.LookRotation(dir);
		}

		/// <summary>This object and all below it, parents first.</summary>
		internal List<GameObject> Tree()
		{
			List<GameObject> all = new List<GameObject> { gameObject };
			foreach (Transform child in children)
				all.AddRange(child.Tree());
			return all;
		}
	}
}
