// Plain stand-in for the Unity engine, which can't be had here: objects, components, behaviours
// and the transform tree, with only the members that the game, its stand-ins and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName;

		public virtual string name {
			get { return this.objectName; }
			set { this.objectName = value; }
		}

		/// <summary>
		/// As in Unity, a destroyed object equals null and is false as a bool.
		/// </summary>
		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull == bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public override bool Equals (object o)
		{
			return ReferenceEquals (this, o);
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		internal Object Copy ()
		{
			return (Object)this.MemberwiseClone ();
		}

		/// <summary>
		/// Clones the object of the original with its children and its components' field values,
		/// and returns the clone of what it was given.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> clones = new Dictionary<Object, Object> ();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			source.Clone (clones, null).transform.position = position;
			foreach (MonoBehaviour b in clones.Values.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Awake (b);
			}
			return clones [original];
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj)
		{
			Engine.destroyQueue.Add (obj);
		}

		public static void DontDestroyOnLoad (Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		public static Object FindObjectOfType (Type type)
		{
			return Engine.Live ().SelectMany (g => g.components).FirstOrDefault (c => type.IsInstanceOfType (c));
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return (T)FindObjectOfType (typeof (T));
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal List<Component> components = new List<Component> ();
		internal bool keep;
		private bool active = true;

		public Transform transform { get; private set; }

		/// <summary>
		/// A new object at the root of the scene; RectTransform among the types gives it a
		/// RectTransform in place of its Transform.
		/// </summary>
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			this.transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			this.transform.gameObject = this;
			this.components.Add (this.transform);
			Engine.objects.Add (this);
			foreach (Type t in components.Where (t => !typeof (Transform).IsAssignableFrom (t))) {
				this.AddComponent (t);
			}
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return this.active; }
		}

		public bool activeInHierarchy {
			get { return this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			this.active = value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)this.AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			this.components.Add (c);
			// A scene being built is awoken once it is whole, as on a scene load.
			if (!Engine.building && this.activeInHierarchy && c is MonoBehaviour) {
				Engine.Awake ((MonoBehaviour)c);
			}
			return c;
		}

		public T GetComponent<T> ()
		{
			return this.components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return this.components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name)
		{
			return Engine.Live ().FirstOrDefault (g => g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.Live ().Where (g => g.tag == tag).ToArray ();
		}

		/// <summary>
		/// Calls the named method, private ones too, on every behaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour b in this.components.OfType<MonoBehaviour> ().ToList ()) {
				Engine.Invoke (b, methodName, value);
			}
		}

		internal GameObject Clone (Dictionary<Object, Object> clones, Transform parent)
		{
			GameObject copy = (GameObject)this.Copy ();
			clones [this] = copy;
			copy.keep = false;
			copy.components = new List<Component> ();
			foreach (Component c in this.components) {
				Component cc = (Component)c.Copy ();
				cc.gameObject = copy;
				MonoBehaviour b = cc as MonoBehaviour;
				if (b != null) {
					b.awoken = b.started = false;
				}
				copy.components.Add (cc);
				clones [c] = cc;
			}
			copy.transform = (Transform)clones [this.transform];
			copy.transform.children = new List<Transform> ();
			copy.transform.parent = parent;
			if (parent != null) {
				parent.children.Add (copy.transform);
			}
			Engine.objects.Add (copy);
			foreach (Transform child in this.transform.children) {
				child.gameObject.Clone (clones, copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return this.gameObject.transform; }
		}

		public string tag {
			get { return this.gameObject.tag; }
		}

		public override string name {
			get { return this.gameObject.name; }
			set { this.gameObject.name = value; }
		}

		public T GetComponent<T> ()
		{
			return this.gameObject.GetComponent<T> ();
		}

		public T[] GetComponents<T> ()
		{
			return this.gameObject.GetComponents<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>
		/// Runs the named IEnumerator method to its first yield now, and on from there each frame.
		/// </summary>
		public void StartCoroutine (string methodName)
		{
			Engine.StartRoutine (this, (IEnumerator)Engine.Invoke (this, methodName, null));
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;

		public Transform parent { get; internal set; }

		public Vector3 position {
			get { return this.parent == null ? this.localPosition : this.parent.position + this.localPosition; }
			set { this.localPosition = this.parent == null ? value : value - this.parent.position; }
		}

		/// <summary>
		/// Keeps the world position.
		/// </summary>
		public void SetParent (Transform p)
		{
			Vector3 world = this.position;
			if (this.parent != null) {
				this.parent.children.Remove (this);
			}
			this.parent = p;
			if (p != null) {
				p.children.Add (this);
			}
			this.position = world;
		}

		public IEnumerator GetEnumerator ()
		{
			return this.children.ToList ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition {
			get { return this.localPosition; }
			set { this.localPosition = new Vector3 (value.x, value.y, this.localPosition.z); }
		}
	}
}
