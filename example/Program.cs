// The example: the host's part of the game, as the Unity player and the menu scene would do it. It
// reads commands from standard input, one a line, and prints the log as it comes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Last text printed for each key of the form owner name, dot, field name. Change-only listings
	/// compare against it, and Run clears it so each run starts with nothing seen.
	/// </summary>
	static readonly Dictionary<string, string> shownBefore = new Dictionary<string, string> ();

	public static void Main ()
	{
		Run (Console.In);
	}

	public static void Run (TextReader input)
	{
		// Invariant culture gives float.Parse and the printed numbers a dot, so "run 0.5" reads
		// the same on every machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset ();
		// With the saved keys deleted and all objects gone, each run starts with no saved
		// progress.
		PlayerPrefs.DeleteAll ();
		shownBefore.Clear ();
		Engine.sceneBuilder = Scene.Build;
		// The menu scene creates the PluginManager, and its first frame keeps it across loads.
		new GameObject ("PluginManager").AddComponent<PluginManager> ();
		// This frame runs the PluginManager's Awake and Start before the first command is read.
		Engine.Frame (1f / 30f);
		string line;
		while ((line = input.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			Command (line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
			// After every command, the manager's screens and labels that changed are printed. A
			// null manager prints nothing.
			ShowFields (GameManager.manager, true);
		}
	}

	static void Command (string[] words)
	{
		// A blank or all-space line splits into no words and is skipped.
		if (words.Length == 0) {
			return;
		}
		AircraftControl aircraft = AircraftControl.aircraftControl;
		switch (words [0]) {
		case "set":
			PlayerPrefs.SetInt (words [1], int.Parse (words [2]));
			break;
		case "load":
			// Loads at once rather than at the end of a frame as Application.LoadLevel does. With
			// no name it loads Scene.gameScene.
			Engine.LoadLevel (words.Length > 1 ? words [1] : Scene.gameScene);
			break;
		case "run":
			// Seconds become 30 fps frames: "run 2" runs 60 frames, while "run 0.01" rounds 0.3 to
			// 0 and runs none.
			for (int frames = (int)Math.Round (float.Parse (words [1]) * 30f); frames > 0; frames--) {
				Engine.Frame (1f / 30f);
			}
			break;
		case "tap":
			// A name that GameManager has as an instance method goes to the manager's object; any
			// other name goes to the aircraft's object.
			bool onManager = typeof (GameManager).GetMethod (words [1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null;
			(onManager ? GameManager.manager.gameObject : aircraft.gameObject).SendMessage (words [1]);
			break;
		case "key":
			// For example "key Escape". Frame clears the set after one frame, so the release is
			// seen once; an unknown name throws.
			Engine.keysUp.Add ((KeyCode)Enum.Parse (typeof (KeyCode), words [1]));
			break;
		case "slider":
			// Any name other than vTOL sets the engine power slider. The number is stored as
			// typed, and AircraftControl eases toward it.
			if (words [1] == "vTOL") {
				aircraft.vTOL.value = float.Parse (words [2]);
			} else {
				aircraft.enginePower.value = float.Parse (words [2]);
			}
			break;
		case "fly":
			// The physics' part: the aircraft's position and velocity; it faces its horizontal velocity.
			aircraft.thisTransform.position = Vector (words, 1);
			// Without a velocity the aircraft is stopped. A zero or purely vertical velocity keeps
			// its heading, while (10 0 10) turns it to face north-east.
			Vector3 velocity = words.Length > 4 ? Vector (words, 4) : Vector3.zero;
			aircraft.rigidbody.velocity = velocity;
			if (velocity.x != 0f || velocity.z != 0f) {
				aircraft.thisTransform.rotation = Quaternion.LookRotation (new Vector3 (velocity.x, 0f, velocity.z), Vector3.up);
			}
			break;
		case "background":
			Engine.SendToAll ("OnApplicationPause", true);
			break;
		case "online":
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			break;
		case "offline":
			Application.internetReachability = NetworkReachability.NotReachable;
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command " + words [0]);
			break;
		}
	}

	static Vector3 Vector (string[] words, int first)
	{
		return new Vector3 (float.Parse (words [first]), float.Parse (words [first + 1]), float.Parse (words [first + 2]));
	}

	// What the screen shows, and the state that the game keeps.
	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevelName + ", time " + Time.time.ToString ("F2") + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (string key in new string[] { "LoadLevel", "LevelProgress", "PlayCount", "SoundEnabled", "ShadowsAndParticles", "DayWeather" }) {
			if (PlayerPrefs.HasKey (key)) {
				Console.WriteLine ("PlayerPrefs " + key + " " + PlayerPrefs.GetInt (key));
			}
		}
		// A full listing prints and stores every field, so later change-only listings compare
		// against it.
		ShowFields (GameManager.manager);
		ShowFields (AircraftControl.aircraftControl);
	}

	// With changesOnly, only the screens, controls and labels that changed since they were last printed.
	static void ShowFields (UnityEngine.Object owner, bool changesOnly = false)
	{
		if (owner == null) {
			return;
		}
		// DeclaredOnly leaves out inherited fields. Public static fields, such as
		// AircraftControl.flightData, are listed too.
		foreach (FieldInfo field in owner.GetType ().GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)) {
			object value = field.GetValue (owner);
			string shown = null;
			if (value is GameObject) {
				shown = ((GameObject)value).activeSelf ? "active" : "inactive";
			} else if (value is UILabel) {
				shown = "\"" + ((UILabel)value).text + "\"" + (((UILabel)value).enabled ? "" : " (hidden)");
			} else if (value is AudioSource) {
				shown = ((AudioSource)value).isPlaying ? "playing" : "stopped";
			} else if (value is UISprite) {
				shown = ((UISprite)value).enabled ? "on" : "off";
			} else if (value is Camera) {
				shown = (((Camera)value).enabled ? "on at " : "off at ") + ((Camera)value).transform.position;
			} else if (value is Transform) {
				shown = ((Transform)value).position + " turned " + ((Transform)value).rotation;
			} else if (value is UnityEngine.Object && (UnityEngine.Object)value != null) {
				shown = ((UnityEngine.Object)value).name;
			} else if (value is ICollection && !field.FieldType.IsArray) {
				shown = ((ICollection)value).Count + " records";
			} else if (value is float || value is bool || value is int) {
				shown = value.ToString ();
			}
			string key = owner.name + "." + field.Name, last;
			bool unchanged = shownBefore.TryGetValue (key, out last) && last == shown;
			// A field with no text never prints. In change-only mode only GameObject and UILabel
			// fields print, and only when their text is new or differs from the last print.
			if (shown == null || changesOnly && (unchanged || !(value is GameObject || value is UILabel))) {
				continue;
			}
			Console.WriteLine (key + ": " + shown);
			shownBefore [key] = shown;
		}
	}
}
