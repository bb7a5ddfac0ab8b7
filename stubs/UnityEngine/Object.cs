// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// Transform): a plain, graphics-free version that runs the game's scripts. Written from their calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object equals null, as in the engine.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Both overloads cast the original to GameObject, so passing a component throws
		/// InvalidCastException, unlike Unity, which clones the component's whole object and
		/// returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Engine.Clone((GameObject)original);
			go.transform.position = position;
			go.transform.localEulerAngles = rotation.eulerAngles;
			return go;
		}

		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		// Returns an array of that very type, so that `as AudioSource[]` works.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isActive = true, persistent, asset;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return isActive; } }
		public bool activeInHierarchy { get { return isActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == isActive) return;
			isActive = value;
			if (value) Engine.Activate(this); else Engine.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Activate(this);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(c => !((c as Component).destroyed)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// The object itself, then its active children.
		public T GetComponentInChildren<T>()
		{
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children)
			{
				if (!child.gameObject.activeInHierarchy) continue;
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children)
				if (child.gameObject.activeInHierarchy) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole, so a name with slashes matches nothing here, unlike
			// Unity, which treats slashes as a path through the hierarchy.
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, isOn;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled != value) { _enabled = value; Engine.EnabledChanged(this); } }
		}
	}

	// World position is the parent's world position plus the local one; rotation and scale don't
	// carry to children.
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		public Vector3 localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Vector3 eulerAngles
		{
			// World angles are the parent's Euler angles plus the local ones, added axis by axis,
			// whereas Unity combines the two rotations.
			get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
		}

		// Keeps the world position, as the engine does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// The relativeTo argument is ignored and the angles are added to the local Euler angles,
		/// unlike Unity, which turns the object about its own or the world axes.
		/// </summary>
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) { localEulerAngles += eulers; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Vector3 k = axis.normalized, v = position - point;
			float rad = angle * Mathf.Deg2Rad, cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
			position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
			localEulerAngles += k * angle;
		}

		/// <summary>
		/// The translation is added to localPosition as given, whereas Unity's Translate moves
		/// along the object's own rotated axes by default.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }
	}
}
