// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components,
// transforms, colliders and the script base classes. The lifecycle that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		internal virtual bool dead { get { return destroyed; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.dead, bNull = (object)b == null || b.dead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }

		public static T Instantiate<T> (T original) where T : Object { return Host.Clone (original, null); }
		public static T Instantiate<T> (T original, Transform parent) where T : Object { return Host.Clone (original, parent); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return Host.Clone (original, null, position, rotation); }

		public static void Destroy (Object obj, float t = 0)
		{
			// Given a component, this ends its whole game object, unlike Unity, which removes only
			// that component.
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if ((object)go != null) {
				Host.destroys.Add (new KeyValuePair<GameObject, float> (go, Time.time + t));
			}
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			Host.kept.Add (go);
		}
	}

	public sealed class GameObject : Object
	{
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws when a tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			transform = new Transform ();
			transform.owner = this;
			components.Add (transform);
			Host.roots.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value) {
				return;
			}
			bool was = activeInHierarchy;
			active = value;
			Host.ActiveChanged (this, was);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parentTransform) {
				T c = t.gameObject.GetComponent<T> ();
				if (c != null) {
					return c;
				}
			}
			return default (T);
		}

		public T AddComponent<T> () where T : Component, new() { return (T)AddComponent (typeof (T)); }

		internal Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true)) {
				if (!components.Any (r.type.IsInstanceOfType)) {
					AddComponent (r.type);
				}
			}
			Component c = (Component)Activator.CreateInstance (type);
			c.owner = this;
			components.Add (c);
			if (activeInHierarchy) {
				Host.Activate (this);
			}
			return c;
		}

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ()) {
				received |= Host.Call (b, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.Log ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find (string name)
		{
			return Host.ActiveObjects ().FirstOrDefault (g => g.name == name);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }
		/// <summary>
		/// Only the getter is overridden, so setting name on a component stores it on the component
		/// while reading still gives the object's name; in Unity the setter renames the game
		/// object.
		/// </summary>
		public override string name { get { return owner.name; } }
		internal override bool dead { get { return destroyed || owner.destroyed; } }
		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
	}

	public class Behaviour : Component
	{
		internal bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					Host.EnabledChanged (this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public void Invoke (string methodName, float time) { InvokeRepeating (methodName, time, 0); }

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Host.invokes.Add (new Host.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			Host.invokes.RemoveAll (i => i.owner == this && i.method == methodName);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Host.Advance (new Host.Routine { owner = this, body = routine });
		}

		public void StartCoroutine (string methodName)
		{
			MethodInfo m = Host.FindMethod (GetType (), methodName);
			StartCoroutine ((IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new object[] { null }));
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Host.routines.RemoveAll (r => r.body == routine);
		}
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public void SetParent (Transform value, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null) {
				parentTransform.children.Remove (this);
			} else {
				Host.roots.Remove (gameObject);
			}
			parentTransform = value;
			if (value != null) {
				value.children.Add (this);
			} else {
				Host.roots.Add (gameObject);
			}
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
			Host.ActiveChanged (gameObject, was);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis (angle, axis); }
		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers); }
	}

	/// <summary>A sphere trigger: two that overlap under different root objects touch.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity keeps radius on SphereCollider, not on Collider; here every collider is a sphere,
		/// with the same default of 0.5 as SphereCollider.
		/// </summary>
		public float radius = 0.5f;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// Only five keys, against Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { Space, A, D, LeftArrow, RightArrow }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}
