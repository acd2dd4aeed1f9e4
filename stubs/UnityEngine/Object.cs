// Stand-in for Unity's engine (UnityEngine): objects, components and the scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// This stub makes only a shallow member copy; Unity's Instantiate clones the object with
		/// its components and children.
		/// </summary>
		public static Object Instantiate(Object original) { return (Object)original.MemberwiseClone(); }
		public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;
		public string tag;
		public Transform transform;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		// Awake and OnEnable run once the object is active in the hierarchy, as in Unity.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			if (transform != null && activeInHierarchy) Enable(c);
			return c;
		}

		static void Enable(Component c)
		{
			if (!c.awake)
			{
				c.awake = true;
				c.Call("Awake");
			}
			c.Call("OnEnable");
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Turning an object off here only clears activeSelf and calls no OnDisable, which
			// Unity would call.
			if (was) return;
			foreach (Component c in transform.GetComponentsInChildren<Component>())
				if (c.gameObject.activeInHierarchy) Enable(c);
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(true)) t.gameObject.SetActive(value);
		}

		// The host's way to run a message (Start, Update, OnClick, ...) on every component.
		public void SendMessage(string method)
		{
			// Calls the method on every component and stays silent when none has it; Unity's
			// default SendMessage logs an error then.
			foreach (Component c in components.ToArray()) c.Call(method);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Component : Object
	{
		internal bool awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> found = new List<T>();
			if (includeInactive || gameObject.activeInHierarchy) found.AddRange(gameObject.components.OfType<T>());
			foreach (Transform child in transform.children) found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
			return found.ToArray();
		}

		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, null);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 position;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
			}
		}
	}
}
