using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scene as the start does, on a fresh engine and empty prefs, and ends by checking
/// that no engine callback threw.
/// </summary>
public abstract class GameTest : IDisposable {
	protected GameTest() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>Opens the scene; prefs set before this are what a player's earlier launches kept.</summary>
	protected static GameController Open() {
		Host.Open();
		return Camera.main.GetComponent<GameController>();
	}

	/// <summary>A component on the object of that name, active or not.</summary>
	protected static T Get<T>(string name) {
		foreach (GameObject go in Engine.Objects()) {
			if (go.name == name && go.GetComponent<T>() != null) {
				return go.GetComponent<T>();
			}
		}
		throw new ArgumentException("no " + typeof(T).Name + " on " + name);
	}

	protected static string Text(string name) {
		return Get<UnityEngine.UI.Text>(name).text;
	}

	public void Dispose() {
		Assert.Equal(0, Engine.Errors);
	}
}
