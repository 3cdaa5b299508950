using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The player's hands and eyes: waits, taps, clicks and typing run frames as the engine would, and show
/// tells what the screen holds. The start and the tests both drive the game through these.
/// </summary>
public static class Host {
	public const int FramesPerSecond = 25;

	/// <summary>Builds the scene and runs its first frame, as the engine loads it.</summary>
	public static void Open() {
		Scene.Build();
		Engine.Frame();
	}

	/// <summary>Plays the given seconds of game time.</summary>
	public static void Wait(float seconds) {
		int frames = (int)Math.Round(seconds * FramesPerSecond);
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
	}

	/// <summary>A touch at screen pixel (x, y) for one frame.</summary>
	public static void Tap(float x, float y) {
		Engine.Tap(x, y);
		Engine.Frame();
	}

	/// <summary>Presses the visible button of that name, then runs one frame.</summary>
	public static string Click(string name) {
		bool exists = false;
		foreach (GameObject go in Engine.Objects()) {
			Button button = go.GetComponent<Button>();
			if (go.name != name || button == null) {
				continue;
			}
			exists = true;
			if (Visible(go)) {
				if (!button.interactable) {
					return name + " is not interactable";
				}
				Engine.Run(button.onClick.Invoke);
				Engine.Frame();
				return "clicked " + name;
			}
		}
		return exists ? name + " is not visible" : "there is no button " + name;
	}

	/// <summary>Types into the visible input field of that name and ends the edit, then runs one frame.</summary>
	public static string Type(string name, string text) {
		foreach (GameObject go in Engine.Objects()) {
			InputField field = go.GetComponent<InputField>();
			if (go.name == name && field != null && Visible(go)) {
				field.text = text;
				Engine.Run(() => field.onEndEdit.Invoke(text));
				Engine.Frame();
				return name + " = " + text;
			}
		}
		return "there is no visible input field " + name;
	}

	/// <summary>Active, and under no disabled canvas.</summary>
	public static bool Visible(GameObject go) {
		if (!go.activeInHierarchy) {
			return false;
		}
		for (Transform t = go.transform; t != null; t = t.parent) {
			Canvas canvas = t.GetComponent<Canvas>();
			if (canvas != null && !canvas.enabled) {
				return false;
			}
		}
		return true;
	}

	/// <summary>Where a tap reaches the object: its screen pixel.</summary>
	public static Vector3 ScreenPosition(GameObject go) {
		return Camera.main.WorldToScreenPoint(go.transform.position);
	}

	/// <summary>
	/// The screens and dialogs shown, their texts and buttons, the rabbits and bosses on the field, the other
	/// drawn objects, the UI images, and the camera's shake and twirl.
	/// </summary>
	public static string Show() {
		List<string> screens = new List<string>();
		List<string> dialogs = new List<string>();
		List<string> buttons = new List<string>();
		StringBuilder texts = new StringBuilder();
		StringBuilder field = new StringBuilder();
		StringBuilder world = new StringBuilder();
		StringBuilder images = new StringBuilder();
		foreach (GameObject go in Engine.Objects()) {
			if (!Visible(go)) {
				continue;
			}
			Transform parent = go.transform.parent;
			if (parent == null && go.GetComponent<Canvas>() != null) {
				screens.Add(go.name);
			} else if (parent != null && parent.name == "Dialogs" && parent.parent == null) {
				dialogs.Add(go.name);
			}
			Text text = go.GetComponent<Text>();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) {
				texts.Append("  " + go.name + ": \"" + text.text.Replace("\n", "\\n") + "\"\n");
			}
			Button button = go.GetComponent<Button>();
			if (button != null && button.interactable) {
				buttons.Add(go.name);
			}
			Image image = go.GetComponent<Image>();
			if (image != null && image.enabled && (image.sprite != null || image.fillAmount < 1)) {
				images.Append("  " + go.name + ": " + string.Join(", ", Describe(image.sprite, Color.white, null, image.fillAmount)) + "\n");
			}
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && InWorld(go)) {
				Animator animator = null;
				for (Transform t = go.transform; t != null && animator == null; t = t.parent) {
					animator = t.GetComponent<Animator>();
				}
				List<string> parts = Describe(sprite.sprite, sprite.color, animator == null ? null : animator.state, 1);
				world.Append("  " + go.name + At(go) + (parts.Count > 0 ? ": " + string.Join(", ", parts) : "") + "\n");
			}
		}
		foreach (string holder in new[] { "Spawner", "Bosses" }) {
			int i = 0;
			foreach (Transform t in GameObject.Find(holder).transform) {
				if (t.gameObject.activeInHierarchy) {
					field.Append("  " + (holder == "Spawner" ? "rabbit " + i : t.name) + At(t.gameObject) + "\n");
				}
				i++;
			}
		}
		Vector3 c = Camera.main.transform.position;
		string shake = Number(c.x) + " " + Number(c.y);
		Twirl twirl = Camera.main.GetComponent<Twirl>();
		return "screens: " + string.Join(", ", screens) + "\ndialogs: " + string.Join(", ", dialogs) + "\ntexts:\n" + texts
			+ "buttons: " + string.Join(", ", buttons) + "\nfield:\n" + field + "world:\n" + world + "images:\n" + images
			+ (shake != "0.00 0.00" ? "camera: " + shake + "\n" : "")
			+ (twirl.enabled ? "twirl: " + Number(twirl.angle) + "\n" : "");
	}

	static string At(GameObject go) {
		Vector3 p = ScreenPosition(go);
		return " at " + (int)p.x + " " + (int)p.y;
	}

	/// <summary>Drawn by the engine as part of the world: under no canvas, and not a rabbit, boss or shot, which field covers or which are pools.</summary>
	static bool InWorld(GameObject go) {
		Transform root = go.transform;
		while (root.parent != null) {
			root = root.parent;
		}
		return root.GetComponent<Canvas>() == null && root.name != "Spawner" && root.name != "Bosses" && root.name != "Shots";
	}

	/// <summary>The sprite's name, the colour when not white, the animation state, and the fill when below 1.</summary>
	static List<string> Describe(Sprite sprite, Color color, string state, float fill) {
		List<string> parts = new List<string>();
		if (sprite != null) {
			parts.Add(sprite.name);
		}
		string colour = Number(color.r) + " " + Number(color.g) + " " + Number(color.b) + " " + Number(color.a);
		if (colour != "1.00 1.00 1.00 1.00") {
			parts.Add("colour " + colour);
		}
		if (state != null) {
			parts.Add(state);
		}
		if (fill < 1) {
			parts.Add("fill " + Number(fill));
		}
		return parts;
	}

	/// <summary>Two decimals; a value that rounds to zero is 0.00, whatever its sign.</summary>
	static string Number(float value) {
		string number = value.ToString("0.00", CultureInfo.InvariantCulture);
		return number == "-0.00" ? "0.00" : number;
	}

	/// <summary>Runs one typed command and returns what to print.</summary>
	public static string Command(string line) {
		string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		float a;
		float b;
		switch (words.Length > 0 ? words[0] : "") {
		case "wait":
			if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a)) {
				Wait(a);
				return "";
			}
			break;
		case "tap":
			if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a)
				&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b)) {
				Tap(a, b);
				return "";
			}
			break;
		case "click":
			if (words.Length == 2) {
				return Click(words[1]);
			}
			break;
		case "type":
			if (words.Length == 3) {
				return Type(words[1], words[2]);
			}
			break;
		case "show":
			return Show();
		}
		return "commands: wait S, tap X Y, click NAME, type NAME TEXT, show, quit";
	}
}
