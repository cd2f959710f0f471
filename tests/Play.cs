using System;
using System.IO;
using UnityEngine;

/// <summary>Loads the example's scenes on a fresh data folder and acts through its commands.</summary>
public static class Play {
	/// <summary>Before the scene loads, prepare gets the new data folder.</summary>
	public static void Load(string scene = "MainScene", Action<string> prepare = null) {
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "guia-tests", Guid.NewGuid().ToString("N"));
		if (prepare != null) prepare(Application.persistentDataPath);
		Input.touches = new Touch[0];
		Input.location = new LocationService();
		Input.compass = new Compass();
		UIItemSlot.held = null;
		Scenes.Register();
		Commands.Load(scene);
	}

	public static void Do(params string[] lines) {
		foreach (string line in lines) Commands.Execute(line);
	}

	/// <summary>Lets the game run until the condition holds, five seconds at most.</summary>
	public static void WaitFor(Func<bool> done) {
		for (int i = 0; i < 50 && !done(); i++) Do("wait 0.1");
	}

	public static GameObject Find(string name) {
		return Engine.Find(name);
	}

	public static bool Shown(string name) {
		GameObject go = Engine.Find(name);
		return go != null && go.activeInHierarchy;
	}

	public static string Text(string name) {
		return Find(name).GetComponent<UILabel>().text;
	}
}
