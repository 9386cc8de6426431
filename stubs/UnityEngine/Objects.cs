// Stand-in for the Unity engine: objects, components, transforms and the MonoBehaviour lifecycle,
// written from what the game's scripts call. Nothing is drawn; Engine.cs is the host that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string objectName;

		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		// Clones the original's object with its children and components; references into the
		// cloned tree point at the clone's parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			clone.name = source.name + "(Clone)";
			// The rotation argument is ignored in this stub, so the clone keeps the source's
			// eulerAngles. Unity gives the clone the rotation that is passed in.
			clone.transform.position = position;
			clone.SetActive(source.activeSelf);
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.active = parent != null && source.activeSelf;
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			go.transform.eulerAngles = source.transform.eulerAngles;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.ToArray())
				if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in source.transform) Copy(child.gameObject, go.transform, map);
			return go;
		}

		// The engine's own state is copied whole; a script's public fields as a scene would keep them.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(from);
					// A script's private fields keep their defaults here, unlike Unity, which also
					// copies private fields marked SerializeField.
					if (!engine && !f.IsPublic) continue;
					if (engine && v != null && !(v is Object) && !(v is string) && !v.GetType().IsValueType) continue;
					// Only Object[] arrays get a new copy. Any other array or list in a public
					// field is shared by the clone and the original, whereas Unity gives the clone
					// its own copy.
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					else if (v is Object[] items)
					{
						var copy = (Object[])items.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						v = copy;
					}
					f.SetValue(to, v);
				}
			}
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Engine.destroyQueue.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool template;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		// Host: a new object is active and belongs to the scene, as in the engine.
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal bool inScene
		{
			get
			{
				Transform t = transform;
				while (t.parent != null) t = t.parent;
				return !destroyed && !t.gameObject.template;
			}
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			// Only Awake is sent on activation. Unity also sends OnEnable and OnDisable, which
			// this stub never calls.
			if (!was && activeInHierarchy) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy) Engine.AwakeTree(this);
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T found = GetComponent<T>();
			// This search also looks inside inactive children, unlike Unity's
			// GetComponentInChildren without arguments, which skips inactive objects.
			foreach (Transform child in transform)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		// Host: calls the named method on each behaviour of this object that has it.
		public void SendMessage(string methodName, object value = null)
		{
			// An object with no behaviour that has the method is skipped silently here. Unity's
			// default SendMessage requires a receiver and logs an error when none is found.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b) Engine.Call(b, methodName, value == null ? new object[0] : new[] { value });
		}

		static List<GameObject> Live()
		{
			return Engine.objects.FindAll(go => go.inScene && go.activeInHierarchy);
		}

		public static GameObject Find(string name) { return Live().Find(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Live().Find(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live().FindAll(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	// Awake, Start, Update, FixedUpdate, OnGUI and the messages are found by name, private ones
	// and those of base classes included, and called by the host (Engine).
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Pending { target = this, method = methodName, due = Engine.now + time });
		}

		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(p => p.target == (object)this && p.method == methodName);
		}
	}

	public enum Space { World, Self }

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		internal Transform() { }

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		// Host: parents this transform, keeping its local position.
		public void SetParent(Transform value)
		{
			// Unity's parent setter and SetParent keep the world position and change the local one
			// instead.
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			// The world position here ignores the parents' rotations, unlike Unity, which rotates
			// the local position by them.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public void Translate(Vector3 translation) { position += translation; }
		/// <summary>
		/// relativeTo is ignored, so Space.Self moves along the world axes here. Unity turns a
		/// Space.Self translation by the transform's rotation.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) { position += translation; }
		public void Rotate(Vector3 euler) { eulerAngles += euler; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
