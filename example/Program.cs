// The start: loads the scene named on the command line ("Logo" by default), then runs the commands
// read from standard input, one a line.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static void Main(string[] args) {
		Application.persistentDataPath = Environment.GetEnvironmentVariable("DATA_PATH") ?? Path.GetFullPath("data");
		Scenes.Register();
		Commands.Load(args.Length > 0 ? args[0] : "Logo");
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Execute(line);
	}
}
