// Stand-in for the Unity engine: time, screen, application, log, player prefs, resources, assets and the
// devices the host sets (touches, GPS, compass).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time;
		public static int frameCount;
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
		public static bool fullScreen = true;
	}

	public static class Application {
		static string dataPath = Path.GetTempPath();
		/// <summary>The host sets it; like a device's, the folder always exists.</summary>
		public static string persistentDataPath {
			get { return Directory.CreateDirectory(dataPath).FullName; }
			set { dataPath = value; }
		}
		public static void LoadLevel(string name) { Engine.LoadLater(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	/// <summary>Every message is kept in messages; warnings and errors are also printed.</summary>
	public static class Debug {
		public static readonly List<string> messages = new List<string>();
		static string lastPrinted;

		public static void Log(object message) { messages.Add(message + ""); }
		public static void LogWarning(object message) { Print("Warning: " + message); }
		public static void LogError(object message) { Print("Error: " + message); }
		public static void LogException(Exception e) { Print("Exception: " + e.GetType().Name + ": " + e.Message); }
		/// <summary>The same line again straight after itself is kept, not printed again.</summary>
		static void Print(string line) {
			messages.Add(line);
			if (line != lastPrinted) Console.WriteLine(line);
			lastPrinted = line;
		}
	}

	/// <summary>Kept in a file under persistentDataPath.</summary>
	public static class PlayerPrefs {
		static string file;
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values() {
			string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
			if (f != file) {
				file = f;
				values = File.Exists(f) ? File.ReadAllLines(f).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
			}
			return values;
		}
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key) { int v; return Values().TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) {
			Values()[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		/// <summary>A PNG's size is read from its header.</summary>
		internal static Texture2D FromPng(string name, byte[] png) {
			Func<int, int> be = i => png[i] << 24 | png[i + 1] << 16 | png[i + 2] << 8 | png[i + 3];
			return new Texture2D { name = name, width = be(16), height = be(20) };
		}
	}

	internal static class Assets {
		internal static Object Make(string file, byte[] bytes) {
			string name = Path.GetFileNameWithoutExtension(file);
			if (Path.GetExtension(file).ToLowerInvariant() == ".png") return Texture2D.FromPng(name, bytes);
			return new TextAsset { name = name, text = new StreamReader(new MemoryStream(bytes)).ReadToEnd() };
		}
	}

	/// <summary>Reads the game's Resources folder beside the program.</summary>
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) {
			Object o;
			if (loaded.TryGetValue(path, out o)) return o;
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			return loaded[path] = file == null ? null : Assets.Make(file, File.ReadAllBytes(file));
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	/// <summary>A zip file; Load finds an entry by its name without extension. As in Unity, a bundle cannot
	/// be loaded again from the same file until the earlier one is unloaded.</summary>
	public class AssetBundle : Object {
		static HashSet<string> open = new HashSet<string>();
		Dictionary<string, Object> assets = new Dictionary<string, Object>();
		string source;

		internal static AssetBundle Open(string source, byte[] zip) {
			if (!open.Add(source)) {
				Debug.LogError("Cannot load the asset bundle " + source + ": it is already loaded");
				return null;
			}
			return new AssetBundle(zip) { source = source };
		}

		internal AssetBundle(byte[] zip) {
			using (ZipArchive archive = new ZipArchive(new MemoryStream(zip))) {
				foreach (ZipArchiveEntry e in archive.Entries.Where(e => e.Name != "")) {
					MemoryStream m = new MemoryStream();
					using (Stream s = e.Open()) s.CopyTo(m);
					assets[Path.GetFileNameWithoutExtension(e.Name)] = Assets.Make(e.Name, m.ToArray());
				}
			}
		}
		public Object Load(string name) { Object o; return assets.TryGetValue(name, out o) ? o : null; }
		public void Unload(bool unloadAllLoadedObjects) { open.Remove(source); assets.Clear(); }
	}

	public static class Caching {
		public static bool ready { get { return true; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo {
		public float latitude, longitude;
	}

	/// <summary>The host sets whether it is enabled and what it answers half a second after Start.</summary>
	public class LocationService {
		public bool isEnabledByUser = true;
		public LocationServiceStatus answer = LocationServiceStatus.Running;
		public LocationInfo fix;
		bool running;
		float startedAt;

		public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters) { running = true; startedAt = Time.time; }
		public void Stop() { running = false; }
		public LocationServiceStatus status {
			get { return !running ? LocationServiceStatus.Stopped : Time.time - startedAt < 0.5f ? LocationServiceStatus.Initializing : answer; }
		}
		public LocationInfo lastData { get { return fix; } }
	}

	public class Compass {
		public bool enabled;
		public float magneticHeading;
	}

	/// <summary>The host sets the touches; the first touch also holds mouse button 0.</summary>
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static LocationService location = new LocationService();
		public static Compass compass = new Compass();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && touches.Length > 0; }
		public static Vector3 mousePosition { get { return touches.Length > 0 ? touches[0].position : Vector2.zero; } }
	}
}
