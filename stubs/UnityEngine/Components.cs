// A stand-in for the Unity engine, not the engine: the engine's components that src/ calls. No physics,
// renderer or sound card: they keep what they are given, and a sound played prints a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
	}

	public class Animator : Behaviour {
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetBool(string name, bool value) {
			this.parameters[name] = value;
		}

		public void SetFloat(string name, float value) {
			this.parameters[name] = value;
		}

		public override string ToString() {
			return string.Join(" ", this.parameters.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public class SpriteRenderer : Component {
		public Color color { get; set; }

		public override string ToString() {
			return "color=" + this.color;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }

		public void Play() {
			if (this.clip != null) {
				Console.WriteLine("play " + this.clip.name);
			}
		}

		public override string ToString() {
			return "clip=" + (this.clip == null ? "" : this.clip.name);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; }

		/// <summary>
		/// A unit mass over one physics step of 0.02 seconds.
		/// </summary>
		public void AddForce(Vector2 force) {
			this.velocity = this.velocity + force * 0.02f;
		}

		public override string ToString() {
			return "velocity=" + this.velocity;
		}
	}

	public class Collider2D : Behaviour {
		/// <summary>
		/// A collider fills its object's scale.
		/// </summary>
		public Bounds bounds {
			get { return new Bounds { size = this.transform.localScale }; }
		}
	}

	public class Collision2D {
		public GameObject gameObject { get; private set; }

		public Collision2D(GameObject other) {
			this.gameObject = other;
		}

		public Transform transform {
			get { return this.gameObject.transform; }
		}
	}

	public struct Bounds {
		public Vector3 size;
	}

	public static class Physics2D {
		internal static readonly HashSet<Tuple<Collider2D, Collider2D>> ignored = new HashSet<Tuple<Collider2D, Collider2D>>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
			ignored.Remove(Tuple.Create(collider1, collider2));
			ignored.Remove(Tuple.Create(collider2, collider1));
			if (ignore) {
				ignored.Add(Tuple.Create(collider1, collider2));
			}
		}

		public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) {
			return ignored.Contains(Tuple.Create(collider1, collider2)) || ignored.Contains(Tuple.Create(collider2, collider1));
		}
	}
}
