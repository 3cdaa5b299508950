// Stand-in for the game engine's static services: Time, Input, Screen, Application, PlayerPrefs, Debug
// and the orthographic Camera. The host sets the screen, injects taps and keeps PlayerPrefs in a file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;

		/// <summary>One frame at the target frame rate, scaled.</summary>
		public static float deltaTime {
			get { return timeScale / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); }
		}
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }

		/// <summary>True only in the frame of a tap that the host injected.</summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.tapped;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public enum SystemLanguage {
		English,
		Russian,
		Unknown
	}

	public static class Application {
		public static int targetFrameRate = -1;

		/// <summary>This is the player, never the editor.</summary>
		public static bool isEditor {
			get { return false; }
		}

		/// <summary>From the current UI culture: "ru" is Russian, "en" or the invariant culture English.</summary>
		public static SystemLanguage systemLanguage {
			get {
				string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
				if (language == "ru") {
					return SystemLanguage.Russian;
				}
				return language == "en" || language == "iv" ? SystemLanguage.English : SystemLanguage.Unknown;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>Kept in a text file of key=value lines that the host loads at start and saves at quit.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		public static int GetInt(string key, int defaultValue = 0) {
			return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void DeleteAll() {
			values.Clear();
		}

		/// <summary>Reads the file (if there is one) and keeps its path for Save.</summary>
		public static void Load(string path) {
			file = path;
			values.Clear();
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int eq = line.IndexOf('=');
					if (eq > 0) {
						values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
					}
				}
			}
		}

		public static void Save() {
			if (file != null) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, string> kv in values) {
					lines.Add(kv.Key + "=" + kv.Value);
				}
				File.WriteAllLines(file, lines);
			}
		}
	}

	/// <summary>Orthographic, looking along +z; screen pixels count from the bottom-left corner.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>The first enabled camera on an active object.</summary>
		public static Camera main {
			get {
				foreach (Camera c in Engine.cameras) {
					if (!c.destroyed && c.enabled && c.gameObject.activeInHierarchy) {
						return c;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel {
			get { return orthographicSize * 2 / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel, Screen.height / 2f + (p.y - c.y) / UnitsPerPixel, p.z - c.z);
		}
	}
}
