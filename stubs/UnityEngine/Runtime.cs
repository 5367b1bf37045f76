// A stand-in for the Unity engine, not the engine: input, logging, resources, coroutines and the frame
// loop, as far as src/ calls them. The start drives the loop and feeds the input through Engine and Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The stand-in's player loop; the engine has no such class.
	/// </summary>
	public static class Engine {
		private class Routine {
			public IEnumerator body;
			public int frames;
		}

		private static readonly List<Routine> routines = new List<Routine>();

		/// <summary>
		/// An empty scene, no input, no coroutine and no ignored collision.
		/// </summary>
		public static void Reset() {
			GameObject.scene.Clear();
			routines.Clear();
			Input.axes.Clear();
			Input.ReleaseKeysAndButtons();
			Physics2D.ignored.Clear();
		}

		public static void Start() {
			foreach (GameObject o in GameObject.scene.ToArray()) {
				o.SendMessage("Start");
			}
		}

		/// <summary>
		/// One frame: Update on every live object, then the coroutines that are due, then the keys and
		/// buttons of this frame are let go.
		/// </summary>
		public static void Frame() {
			foreach (GameObject o in GameObject.scene.ToArray()) {
				if (o != null) {
					o.SendMessage("Update");
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				if (--routine.frames <= 0) {
					routines.Remove(routine);
					Resume(routine);
				}
			}
			Input.ReleaseKeysAndButtons();
		}

		internal static void StartCoroutine(IEnumerator body) {
			Resume(new Routine { body = body });
		}

		/// <summary>
		/// Runs the coroutine to its next yield; WaitForSeconds waits 60 frames a second, anything else
		/// one frame.
		/// </summary>
		private static void Resume(Routine routine) {
			if (routine.body.MoveNext()) {
				WaitForSeconds wait = routine.body.Current as WaitForSeconds;
				routine.frames = wait == null ? 1 : (int)Math.Round(wait.seconds * 60);
				routines.Add(routine);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public enum KeyCode {
		Return = 13
	}

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		private static readonly HashSet<string> buttons = new HashSet<string>();
		private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static float GetAxisRaw(string axisName) {
			float value;
			axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetButtonDown(string buttonName) {
			return buttons.Contains(buttonName);
		}

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		/// <summary>
		/// The start's input, which the engine takes from the devices: an axis stays until set again.
		/// </summary>
		public static void SetAxis(string axisName, float value) {
			axes[axisName] = value;
		}

		/// <summary>
		/// A button pressed for the next frame.
		/// </summary>
		public static void PressButton(string buttonName) {
			buttons.Add(buttonName);
		}

		/// <summary>
		/// A key held down during the next frame.
		/// </summary>
		public static void HoldKey(KeyCode key) {
			keys.Add(key);
		}

		internal static void ReleaseKeysAndButtons() {
			buttons.Clear();
			keys.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Resources {
		/// <summary>
		/// An AudioClip named path when the Resources folder beside the program holds a file of that
		/// name, else null.
		/// </summary>
		public static Object Load(string path) {
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (Directory.Exists(folder) && Directory.EnumerateFiles(folder).Any(f => Path.GetFileNameWithoutExtension(f) == path)) {
				return new AudioClip { name = path };
			}
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent(Type requiredComponent) {
		}
	}
}
