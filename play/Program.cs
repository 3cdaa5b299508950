using System;
using UnityEngine;

/// <summary>
/// The start: loads the kept PlayerPrefs, builds the scene, then reads one command a line until quit or
/// the end of input; at the end every object is destroyed and the prefs are saved.
/// </summary>
public static class Program {
	public static void Main(string[] args) {
		Engine.Reset(Environment.TickCount);
		PlayerPrefs.Load(args.Length > 0 ? args[0] : "playerprefs.txt");
		Host.Open();
		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) {
				continue;
			}
			Console.WriteLine("> " + line);
			if (line == "quit") {
				break;
			}
			string output = Host.Command(line);
			if (output.Length > 0) {
				Console.WriteLine(output.TrimEnd('\n'));
			}
		}
		Engine.Quit();
		PlayerPrefs.Save();
	}
}
