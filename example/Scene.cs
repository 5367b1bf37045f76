using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the part of the engine's editor, scene file and player. It builds the scene, calls
/// Start on every behaviour, then reads one command a line until input ends (see README.md).
/// </summary>
public static class Scene {
	public static void Main() {
		Build();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// A fresh scene, every public field wired, and Start called on every behaviour once.
	/// </summary>
	public static void Build() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();

		GameObject cam = Make("MainCamera", 0, 0);
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();

		GameObject master = Make("Master", 0, 0);
		master.AddComponent<AudioSource>();
		master.AddComponent<AudioSource>();
		master.AddComponent<MasterGlobal>().cam = cam;
		master.AddComponent<EnigmeSwitch>();
		EnigmeSecondPlayer enigme = master.AddComponent<EnigmeSecondPlayer>();
		DialogGestion dialogs = master.AddComponent<DialogGestion>();
		SpawnBoss spawn = master.AddComponent<SpawnBoss>();

		GameObject red = Make("RedPlayer", 0, 0, "Player");
		GameObject green = Make("GreenPlayer", -1, 0, "Player");
		RedPlayer redPlayer = Player<RedPlayer>(red, master);
		GreenPlayer greenPlayer = Player<GreenPlayer>(green, master);
		TriggerCamera trigger = red.AddComponent<TriggerCamera>();
		trigger.cam = cam.GetComponent<Camera>();
		trigger.playerGreen = green;
		trigger.Master = master;

		dialogs.dialogGreen1 = Dialog("dialogGreen1");
		dialogs.dialogGreen2 = Dialog("dialogGreen2");
		dialogs.dialogGreen3 = Dialog("dialogGreen3");
		dialogs.dialogRed1 = Dialog("dialogRed1");
		dialogs.dialogRed2 = Dialog("dialogRed2");
		dialogs.dialogRed3 = Dialog("dialogRed3");
		dialogs.dialogBikini = Dialog("dialogBikini");

		enigme.credit = Animated("credit");
		CheckPlayer check = Make("CheckPlayer", 0, 0).AddComponent<CheckPlayer>();
		check.green = greenPlayer;
		check.red = redPlayer;
		check.leftWall = Make("leftWall", -5, 0);
		check.rightWall = Make("rightWall", 5, 0);
		enigme.checkPlayer = check.gameObject;

		spawn.boss = Animated("Boss");
		Animated("realcredits");
		Animated("warp2");
		Animated("warp3");
		Make("Switch1", 0, 0).AddComponent<SwitchTrigger>();
		Make("Switch2", 0, 0).AddComponent<SwitchTrigger>();
		Make("DoorTrigger", 0, 0).AddComponent<DoorTrigger>();
		foreach (string name in new[] { "door", "FondToDelete", "binaire1", "binaire2", "bikini", "TriggerText1", "TriggerBikini",
				"TriggerDeath", "Warp", "edgeCamLeftCastle", "edgeCamWall", "edgeCamMenuLeft", "edgeCamMenuRight" }) {
			Make(name, 0, 0);
		}
		Make("Ground", 0, -1, "Ground");
		Make("Border", 10.25f, 0, "Border");

		Engine.Start();
	}

	private static GameObject Make(string name, float x, float y, string tag = "Untagged") {
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.position = new Vector3(x, y, 0);
		o.AddComponent<Collider2D>();
		return o;
	}

	private static T Player<T>(GameObject o, GameObject master) where T : Player, new() {
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Animator>();
		T player = o.AddComponent<T>();
		player.Master = master;
		return player;
	}

	private static GameObject Dialog(string name) {
		GameObject o = Make(name, 0, 0);
		o.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		return o;
	}

	private static GameObject Animated(string name) {
		GameObject o = Make(name, 0, 0);
		o.AddComponent<Animator>();
		return o;
	}

	/// <summary>
	/// One typed line: input for the next frames, frames run, what physics would do, or a look at an
	/// object.
	/// </summary>
	public static void Command(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "key":
			Input.HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			break;
		case "button":
			Input.PressButton(words[1]);
			break;
		case "axis":
			Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
			break;
		case "frames":
			for (int i = int.Parse(words[1]); i > 0; i--) {
				Engine.Frame();
			}
			break;
		case "at":
			GameObject o = Find(words[1]);
			if (o != null) {
				o.transform.position = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture),
					float.Parse(words[3], CultureInfo.InvariantCulture), o.transform.position.z);
			}
			break;
		case "enter":
		case "exit":
			Touch(words, words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other => other.collider2D);
			break;
		case "hit":
		case "part":
			Touch(words, words[0] == "hit" ? "OnCollisionEnter2D" : "OnCollisionExit2D", other => new Collision2D(other));
			break;
		case "show":
			Show(words[1]);
			break;
		}
	}

	/// <summary>
	/// Each of the two objects gets the message about the other; a hit under IgnoreCollision is not
	/// delivered.
	/// </summary>
	private static void Touch(string[] words, string message, Func<GameObject, object> about) {
		GameObject a = Find(words[1]);
		GameObject b = Find(words[2]);
		if (a == null || b == null || message == "OnCollisionEnter2D" && Physics2D.GetIgnoreCollision(a.collider2D, b.collider2D)) {
			return;
		}
		a.SendMessage(message, about(b));
		b.SendMessage(message, about(a));
	}

	private static GameObject Find(string name) {
		GameObject o = GameObject.Find(name);
		if (o == null) {
			Console.WriteLine(name + " is gone");
		}
		return o;
	}

	/// <summary>
	/// The object as the screen would show it: where it is, then a line a component with its state.
	/// </summary>
	private static void Show(string name) {
		GameObject o = Find(name);
		if (o == null) {
			return;
		}
		Console.WriteLine(name + " at " + o.transform.position + " rotation " + o.transform.rotation);
		foreach (Component c in o.GetComponents<Component>()) {
			if (c is Transform || c is Collider2D) {
				continue;
			}
			string pairs = c is MonoBehaviour ? Fields(c) : c.ToString();
			Console.WriteLine("  " + c.GetType().Name + ":" + (pairs == "" ? "" : " " + pairs));
		}
	}

	/// <summary>
	/// A script's fields, own and inherited, public and private.
	/// </summary>
	private static string Fields(Component script) {
		List<string> pairs = new List<string>();
		for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				pairs.Add(field.Name + "=" + Text(field.GetValue(script)));
			}
		}
		return string.Join(" ", pairs);
	}

	/// <summary>
	/// A GameObject or component by its name, nothing for null, a list in brackets.
	/// </summary>
	private static string Text(object value) {
		if (value is UnityEngine.Object) {
			return (UnityEngine.Object)value == null ? "" : ((UnityEngine.Object)value).name;
		}
		if (value is IEnumerable && !(value is string)) {
			return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
