// The Unity player's part: builds the two scenes, loads the menu, runs the frames and passes on
// what the player types, one command a line, until quit or the end of the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Engine.LoadScene (0);
		Engine.Step ();
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Run (line);
			} catch (Exception e) {
				// As in Unity, a script's exception goes to the log and the game goes on.
				Debug.LogError (e);
			}
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Carries out one command; each but show runs one frame after it.
	/// </summary>
	public static void Run (string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		Button button;
		Slider slider;
		Toggle toggle;
		switch (words [0]) {
		case "show":
			foreach (GameObject g in Engine.Roots ()) {
				Show (g.transform, words.Length > 1 ? words [1] : "", 0);
			}
			return;
		case "click":
			if (!Find (words, out button)) {
				return;
			} else if (button != null && button.enabled) {
				button.onClick.Invoke ();
			}
			break;
		case "slide":
			if (!Find (words, out slider)) {
				return;
			} else if (slider != null && slider.enabled) {
				slider.value = float.Parse (words.Length > 2 ? words [2] : "0", CultureInfo.InvariantCulture);
			}
			break;
		case "toggle":
			if (!Find (words, out toggle)) {
				return;
			} else if (toggle != null && toggle.enabled) {
				toggle.isOn = !toggle.isOn;
			}
			break;
		case "tap":
			Engine.Tap ();
			break;
		case "escape":
			Engine.PressKey (KeyCode.Escape);
			break;
		case "wait":
			for (int i = 1; i < int.Parse (words.Length > 1 ? words [1] : "1"); i++) {
				Engine.Step ();
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + words [0]);
			return;
		}
		Engine.Step ();
	}

	static IEnumerable<Transform> All (Transform t)
	{
		return new[] { t }.Concat (t.Cast<Transform> ().SelectMany (All));
	}

	/// <summary>
	/// The control of that name that is active in the hierarchy, or null while all of them are
	/// hidden; false for a name that no control has.
	/// </summary>
	static bool Find<T> (string[] words, out T control) where T : Component
	{
		string name = words.Length > 1 ? words [1] : "";
		List<T> found = Engine.Roots ().SelectMany (g => All (g.transform)).Where (t => t.name == name)
			.Select (t => t.GetComponent<T> ()).Where (c => c != null).ToList ();
		control = found.FirstOrDefault (c => c.gameObject.activeInHierarchy);
		if (found.Count == 0) {
			Console.WriteLine ("unknown name: " + name);
		}
		return found.Count > 0;
	}

	/// <summary>
	/// Prints each active object whose name holds the text, with all that it holds, indented under
	/// its parent, with its position and what it shows.
	/// </summary>
	static void Show (Transform t, string text, int depth)
	{
		if (!t.gameObject.activeSelf) {
			return;
		}
		bool matches = t.name.Contains (text);
		if (matches) {
			string shows = "";
			Text label = t.GetComponent<Text> ();
			Image image = t.GetComponent<Image> ();
			Button button = t.GetComponent<Button> ();
			Slider slider = t.GetComponent<Slider> ();
			Toggle toggle = t.GetComponent<Toggle> ();
			CanvasGroup group = t.GetComponent<CanvasGroup> ();
			if (label != null) {
				shows += " \"" + label.text.Replace ("\n", "\\n") + "\"";
			}
			if (image != null && image.enabled && image.sprite != null) {
				shows += " [" + image.sprite.name + "]";
			}
			if (button != null && !button.enabled) {
				shows += " (locked)";
			}
			if (slider != null) {
				shows += " slider " + slider.value.ToString ("0.##");
			}
			if (toggle != null) {
				shows += toggle.isOn ? " (on)" : " (off)";
			}
			if (group != null) {
				shows += " alpha " + group.alpha.ToString ("0.##");
			}
			foreach (AudioSource source in t.GetComponents<AudioSource> ().Where (s => s.isPlaying)) {
				shows += " playing " + source.clip.name + " at " + (source.mute ? 0 : source.volume).ToString ("0.##");
			}
			Console.WriteLine (new string (' ', depth * 2) + t.name + " " + t.position + shows);
		}
		foreach (Transform child in t) {
			Show (child, matches ? "" : text, depth + 1);
		}
	}
}
