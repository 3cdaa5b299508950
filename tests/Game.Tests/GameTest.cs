using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the start does, on a fresh engine and empty prefs, plays it through the
/// start's own commands and ends by checking that no engine callback threw.
/// </summary>
public abstract class GameTest : IDisposable {
	protected GameTest() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	public void Dispose() {
		Assert.Equal(0, Engine.Errors);
	}

	/// <summary>Opens the scene; prefs set before this are what earlier launches kept.</summary>
	protected static GameController Open() {
		Host.Open();
		return Camera.main.GetComponent<GameController>();
	}

	/// <summary>Quits and launches again with the prefs kept.</summary>
	protected static GameController Relaunch() {
		Engine.Quit();
		Engine.Reset();
		return Open();
	}

	/// <summary>What the game writes to its log while the action plays.</summary>
	protected static string Logged(Action play) {
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try {
			play();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}

	/// <summary>Marks every one-time hint as seen, as a player past the first launch has.</summary>
	protected static void HintsSeen() {
		foreach (string hint in new[] { "Rabbit", "Emma", "Money", "Life", "Super", "Boss1", "Upgrade" }) {
			PlayerPrefs.SetInt("isShowedHint" + hint, 1);
		}
		PlayerPrefs.SetInt("needHint", 0);
	}

	/// <summary>From the menu into a running round, past the goal window; lifes, when given, are the village's lives.</summary>
	protected static GameController Play(float lifes = 0) {
		HintsSeen();
		GameController game = Open();
		if (lifes > 0) {
			game.playerInfo.setLifes(lifes);
		}
		Host.Click("PlayButton");
		Host.Click("AimWindowClose");
		return game;
	}

	/// <summary>Grandpa's irons through the tuning panel: every blast kills all on the field.</summary>
	protected static void Overpower() {
		Host.Type("slider_damage", "100000");
		Host.Type("slider_square", "40");
	}

	/// <summary>Plays the seconds, tapping the field every two of them.</summary>
	protected static void Fight(float seconds) {
		for (float t = 0; t < seconds; t += 2) {
			Host.Tap(1400, 540);
			Host.Wait(2);
		}
	}

	protected static void Shoot(Vector3 world) {
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Host.Tap(p.x, p.y);
	}

	/// <summary>Puts a pooled rabbit on the field at p, as the spawner launches one.</summary>
	protected static RabbitController Place(Vector3 p, float health, float speed = 0.017f) {
		SpawnerController spawner = Get<SpawnerController>("Spawner");
		foreach (Transform t in spawner.transform) {
			if (!t.gameObject.activeSelf) {
				t.gameObject.SetActive(true);
				t.position = p;
				t.GetComponent<RabbitController>().Launch(spawner, speed, health, p.y);
				return t.GetComponent<RabbitController>();
			}
		}
		return null;
	}

	/// <summary>The object of that name, active or not.</summary>
	protected static GameObject Obj(string name) {
		foreach (GameObject go in Engine.Objects()) {
			if (go.name == name) {
				return go;
			}
		}
		throw new ArgumentException("no object " + name);
	}

	protected static T Get<T>(string name) {
		return Obj(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Get<UnityEngine.UI.Text>(name).text;
	}

	protected static bool Shown(string name) {
		return Host.Visible(Obj(name));
	}

	/// <summary>The live rabbits on the field.</summary>
	protected static List<RabbitController> Rabbits() {
		List<RabbitController> rabbits = new List<RabbitController>();
		foreach (Transform t in Obj("Spawner").transform) {
			if (t.gameObject.activeSelf && t.GetComponent<RabbitController>().IsAlive()) {
				rabbits.Add(t.GetComponent<RabbitController>());
			}
		}
		return rabbits;
	}

	/// <summary>The irons in flight or exploding.</summary>
	protected static List<IronController> Irons() {
		List<IronController> irons = new List<IronController>();
		foreach (Transform t in Obj("Shots").transform) {
			if (t.gameObject.activeSelf && t.GetComponent<IronController>() != null) {
				irons.Add(t.GetComponent<IronController>());
			}
		}
		return irons;
	}
}
