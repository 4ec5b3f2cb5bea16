// Stand-in for Unity's object model (UnityEngine), not Unity itself: game objects, their components
// with the Unity 4 shortcuts, the transform hierarchy and messages. Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>Takes effect at the end of the frame. The game destroys only game objects.</summary>
		public static void Destroy (Object o)
		{
			// Passing a component throws InvalidCastException in this stub, whereas Unity's
			// Destroy removes just that component.
			Engine.doomed.Add ((GameObject)o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			((GameObject)o).keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			all.Add (this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			Engine.Awaken (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Engine.Awaken (this);
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public Component GetComponent (string type)
		{
			return components.FirstOrDefault (c => c.GetType ().Name == type);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		/// <summary>Calls the method on every script of this object; Unity logs when none has it.</summary>
		public void SendMessage (string method, object value = null)
		{
			if (!Message (method, value))
				Console.WriteLine ("SendMessage " + method + " has no receiver!");
		}

		public void SendMessageUpwards (string method)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent)
				received |= t.gameObject.Message (method, null);
			if (!received)
				Console.WriteLine ("SendMessage " + method + " has no receiver!");
		}

		internal bool Message (string method, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToArray ())
				received |= Engine.Call (script, method, value);
			return received;
		}

		/// <summary>An active object by name, or by a "parent/child" path.</summary>
		public static GameObject Find (string name)
		{
			string[] path = name.Split (new[] { '/' }, 2);
			GameObject found = all.FirstOrDefault (o => o.name == path [0] && o.activeInHierarchy);
			if (found != null && path.Length > 1) {
				Transform child = found.transform.Find (path [1]);
				found = child != null && child.gameObject.activeInHierarchy ? child.gameObject : null;
			}
			return found;
		}

		public static GameObject FindWithTag (string tag)
		{
			// A tag that no active object carries gives null here. Unity also gives null for a
			// defined tag, but it throws for a tag that is not defined.
			return all.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}

		public Component GetComponent (string type)
		{
			return gameObject.GetComponent (type);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}

		/// <summary>Starts the named coroutine method with one argument, converted to its parameter.</summary>
		public void StartCoroutine (string method, object value)
		{
			Engine.Call (this, method, value);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the local position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			// Unity instead keeps the world position and rotation when parent is set, and changes
			// the local ones to match.
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			// The parents' localScale is ignored here, in the getter and the setter, whereas Unity
			// scales the local position by it.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler (value.x, value.y, value.z); }
		}

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate (float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}

		public void LookAt (Transform target)
		{
			Vector3 d = target.position - position;
			float level = (float)Math.Sqrt (d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler (-Mathf.Atan2 (d.y, level) * Mathf.Rad2Deg, Mathf.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public Vector3 TransformDirection (Vector3 direction)
		{
			return rotation * direction;
		}

		/// <summary>A child by name or "child/grandchild" path, active or not.</summary>
		public Transform Find (string name)
		{
			Transform found = this;
			foreach (string part in name.Split ('/')) {
				found = found.children.FirstOrDefault (c => c.name == part);
				if (found == null)
					break;
			}
			return found;
		}
	}
}
