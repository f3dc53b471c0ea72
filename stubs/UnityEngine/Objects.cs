// Stand-in for the Unity engine's object model: objects, components, transforms and their messages.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Object {
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object x, Object y) {
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) {
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Deferred to the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.destroyLater(obj as GameObject); }
		public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).kept = true; }
		/// <summary>
		/// A component passed here fails the cast and throws InvalidCastException, unlike Unity,
		/// which copies the component's object and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.copy((GameObject)original, null); }
		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.all) {
				// Only the first T on each object is found, since GetComponent stops at the first
				// match; Unity returns every active one.
				T c = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (c != null) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.all.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (activeInHierarchy != was) {
				Engine.activeChanged(this, !was);
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour) {
				Engine.enable(c as MonoBehaviour);
			}
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T GetComponentInParent<T>() {
			return transform.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour) {
					Engine.call(c, methodName, value);
				}
			}
		}

		/// <summary>A name, or a path of names from an object down through its children; active objects only.</summary>
		public static GameObject Find(string name) {
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.all) {
				if (go.name == parts[0] && go.activeInHierarchy) {
					Transform t = parts.Length > 1 ? go.transform.FindChild(parts[1]) : go.transform;
					if (t != null && t.gameObject.activeInHierarchy) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, and null from
		/// FindGameObjectWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.all.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.all.Find(go => go.tag == tag && go.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInParent<T>() {
			// Inactive objects on the way up are searched too, unlike Unity's default, which
			// returns components only from active objects.
			for (Transform t = transform; t != null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) {
					return c;
				}
			}
			return default(T);
		}

		/// <summary>This object's and its children's components, inactive ones too.</summary>
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			collect(transform, found);
			return found.ToArray();
		}

		private static void collect<T>(Transform t, List<T> found) {
			foreach (Component c in t.gameObject.components) {
				if (c is T) {
					found.Add((T)(object)c);
				}
			}
			foreach (Transform child in t.children) {
				collect(child, found);
			}
		}

		internal Component copyFor(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the method to its first yield; it goes on after Update in later frames.</summary>
		public void StartCoroutine(string methodName) {
			IEnumerator routine = (IEnumerator)Engine.call(this, methodName, null);
			Engine.step(new Engine.Routine { owner = this, name = methodName, body = routine });
		}

		public void StopCoroutine(string methodName) {
			Engine.stop(this, methodName, true);
		}

		public void Invoke(string methodName, float time) {
			Engine.routines.Add(new Engine.Routine { owner = this, name = methodName, resumeAt = Time.time + time });
		}

		public void CancelInvoke(string methodName) {
			Engine.stop(this, methodName, false);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Position, rotation about z and scale, each local to the parent; world values are composed
	/// along the parents.
	/// </summary>
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A child by name, or a path of names through the children, active or not.</summary>
		public Transform FindChild(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for (Transform p = parentTransform; p != null; p = p.parentTransform) {
					s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				}
				return s;
			}
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(0f, 0f, localRotation.z + (parentTransform == null ? 0f : parentTransform.rotation.z)); }
			set { localRotation = Quaternion.Euler(0f, 0f, value.z - (parentTransform == null ? 0f : parentTransform.rotation.z)); }
		}

		public Vector3 position {
			get {
				if (parentTransform == null) {
					return localPosition;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector2 turned = turn(new Vector2(localPosition.x * s.x, localPosition.y * s.y), parentTransform.rotation.z);
				Vector3 p = parentTransform.position;
				return new Vector3(p.x + turned.x, p.y + turned.y, p.z + localPosition.z * s.z);
			}
			set {
				if (parentTransform == null) {
					localPosition = value;
					return;
				}
				Vector3 s = parentTransform.lossyScale;
				Vector3 d = value - parentTransform.position;
				Vector2 back = turn(new Vector2(d.x, d.y), -parentTransform.rotation.z);
				localPosition = new Vector3(divide(back.x, s.x), divide(back.y, s.y), divide(d.z, s.z));
			}
		}

		public void Rotate(Vector3 eulers) {
			localRotation = Quaternion.Euler(0f, 0f, localRotation.z + eulers.z);
		}

		private static Vector2 turn(Vector2 v, float degrees) {
			double r = degrees * Math.PI / 180.0;
			return new Vector2((float)(v.x * Math.Cos(r) - v.y * Math.Sin(r)), (float)(v.x * Math.Sin(r) + v.y * Math.Cos(r)));
		}

		private static float divide(float a, float b) {
			return b == 0f ? 0f : a / b;
		}
	}
}
