// A stand-in for the Unity engine, not the engine: the scene, its objects and their components, as far
// as the scripts of src/ call them. Written from those calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		private string _name;
		private bool destroyed;

		public virtual string name {
			get { return this._name; }
			set { this._name = value; }
		}

		/// <summary>
		/// Takes a GameObject out of the scene at once; from then on it compares equal to null.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj == null) {
				return;
			}
			obj.destroyed = true;
			GameObject.scene.Remove(obj as GameObject);
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object && this == (Object)other;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		private readonly List<Component> components = new List<Component>();

		public string tag { get; set; }

		/// <summary>
		/// A new object joins the scene with a Transform, as in the engine.
		/// </summary>
		public GameObject(string name) {
			this.name = name;
			this.tag = "Untagged";
			AddComponent<Transform>();
			scene.Add(this);
		}

		public Transform transform {
			get { return GetComponent<Transform>(); }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}

		public static GameObject Find(string name) {
			return scene.Find(o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return scene.Where(o => o.tag == tag).ToArray();
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		public Component GetComponent(string type) {
			return this.components.Find(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component {
			return this.components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			return this.components.OfType<T>().ToArray();
		}

		/// <summary>
		/// The stand-in has no children: an object's own component is found.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			return GetComponent<T>();
		}

		/// <summary>
		/// Calls the method on every behaviour of the object, whatever its access, the most derived
		/// declaration only; one that returns IEnumerator runs as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
				for (System.Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
					MethodInfo method = type.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (method != null) {
						object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
						if (result is IEnumerator) {
							behaviour.StartCoroutine((IEnumerator)result);
						}
						break;
					}
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public override string name {
			get { return this.gameObject.name; }
		}

		public Transform transform {
			get { return this.gameObject.transform; }
		}

		public Rigidbody2D rigidbody2D {
			get { return GetComponent<Rigidbody2D>(); }
		}

		public Collider2D collider2D {
			get { return GetComponent<Collider2D>(); }
		}

		public Component GetComponent(string type) {
			return this.gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component {
			return this.gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component {
			return this.gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : Component {
			return this.gameObject.GetComponentInChildren<T>();
		}

		/// <summary>
		/// What the start's `show` prints for an engine component: its name=value pairs.
		/// </summary>
		public override string ToString() {
			return "";
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(routine);
		}
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>
		/// No object has a parent, so the local position is the position.
		/// </summary>
		public Vector3 localPosition {
			get { return this.position; }
		}
	}
}
