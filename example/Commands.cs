// The example's commands: taps, drags and pinches on named objects, waits, the devices (GPS, compass,
// AR tracker) and the screen, which prints what is visible.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Turns text commands into input on the running scene: Execute splits a line into words, Run picks
/// the action by the first word, and the gesture helpers send NGUI messages to the object and fill
/// Input.touches frame by frame.
/// </summary>
public static class Commands {
	/// <summary>
	/// Number of frames that a drag or a pinch is spread over; Drag moves one tenth of the offset
	/// each frame, and Pinch reaches its final spread after the same count.
	/// </summary>
	const int steps = 10;

	public static void Load(string scene) {
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Blank lines, and lines whose first word starts with '#', are skipped without being echoed;
	/// other lines are echoed after "&gt; " before they run.
	/// </summary>
	public static void Execute(string line) {
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "  click   X " gives ["click", "X"].
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		Console.WriteLine("> " + line.Trim());
		try {
			Run(w);
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("! " + e.Message);
		}
	}

	/// <summary>
	/// Invariant culture makes "1.5" parse the same on any machine; text that is not a number
	/// throws FormatException, which Execute reports.
	/// </summary>
	static float F(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Run(string[] w) {
		switch (w[0]) {
			// Each case reads its arguments by position; for example "drag Map 100 -50" moves the
			// active object named Map by 100 pixels right and 50 down.
			case "click": Tap(Visible(w[1])); break;
			case "wait": Engine.Run(F(w[1])); break;
			case "screen": Console.Write(Describe()); break;
			case "gps": Gps(w); break;
			case "heading":
				Input.compass.magneticHeading = F(w[1]);
				Engine.Frame();
				break;
			// "found 0 1" reports the target of point 0 with type 1; both numbers are required.
			case "found": case "lost": Track(w[0] == "found", int.Parse(w[1]), int.Parse(w[2])); break;
			case "drag": Drag(Visible(w[1]), new Vector2(F(w[2]), F(w[3]))); break;
			case "pinch": Pinch(Visible(w[1]), F(w[2])); break;
			default: throw new ArgumentException("unknown command " + w[0]);
		}
	}

	static GameObject Visible(string name) {
		// Inactive objects are skipped, so an object that shares its name with a hidden one is
		// still found; among several active matches, the first in Engine.all wins.
		GameObject go = Engine.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		if (go == null) throw new ArgumentException("nothing visible is called " + name);
		return go;
	}

	static void Tap(GameObject go) {
		// Set before any message, so handlers that read UICamera.lastHit during the tap see this
		// object's position.
		UICamera.lastHit = new RaycastHit { point = go.transform.position };
		// Press, click and release in the order a real tap gives; a UIButtonMessage fires on the
		// first if its trigger is OnPress, on the second if it is OnClick, and on the third if it
		// is OnRelease.
		Engine.Send(go, "OnPress", true);
		Engine.Send(go, "OnClick", null);
		Engine.Send(go, "OnPress", false);
		Engine.Frame();
	}

	static void Gps(string[] w) {
		LocationService gps = Input.location;
		// "off" clears the user permission, "fail" gives Failed, "none" gives Initializing, and
		// any other word gives Running.
		gps.isEnabledByUser = w[1] != "off";
		gps.answer = w[1] == "fail" ? LocationServiceStatus.Failed : w[1] == "none" ? LocationServiceStatus.Initializing : LocationServiceStatus.Running;
		// With a third word, the second word is read as the longitude and the third as the
		// latitude, so "gps -1.789 43.338" gives status Running with that fix.
		if (w.Length > 2) gps.fix = new LocationInfo { longitude = F(w[1]), latitude = F(w[2]) };
	}

	/// <summary>What the AR tracker does when it sees or loses point id's target.</summary>
	static void Track(bool found, int id, int type) {
		// The check goes through CameraManager's ARCamera field, so a target can only be reported
		// while that camera is active; otherwise the error is printed as a "!" line.
		if (!CameraManager.instance.ARCamera.activeInHierarchy) throw new ArgumentException("the AR camera is off");
		TrackData data = new TrackData { id3D = id, tipo3D = type };
		if (found) CameraManager.instance.OnGetTrackedData(data); else CameraManager.instance.OnLostTrackedData(data);
		Engine.Frame();
	}

	/// <summary>Where the object is on the screen, seen by the map camera or the 2D camera.</summary>
	static Vector2 ScreenPoint(GameObject go) {
		bool onMap = false;
		// The walk climbs to the root, so onMap is true when the object or any ancestor is named
		// "Map".
		for (Transform t = go.transform; t != null; t = t.parent) onMap |= t.gameObject.name == "Map";
		GameObject cam = Engine.Find(onMap ? "MapCamera" : "Camera2D");
		// With no camera found, the point is the screen centre, using integer halves; a width of
		// 801 gives x = 400.
		return cam == null ? new Vector2(Screen.width / 2, Screen.height / 2) : (Vector2)cam.GetComponent<Camera>().WorldToScreenPoint(go.transform.position);
	}

	static void Touches(GameObject go, bool press, params Touch[] touches) {
		Input.touches = touches;
		// Only press frames send OnPress: true when the first touch is Began and false when it is
		// Ended, so the Moved frames change only Input.touches.
		if (press) Engine.Send(go, "OnPress", touches[0].phase == TouchPhase.Began);
		Engine.Frame();
	}

	static Touch Finger(int id, Vector2 at, Vector2 delta, TouchPhase phase) {
		return new Touch { fingerId = id, position = at, deltaPosition = delta, phase = phase };
	}

	/// <summary>One finger pressed on the object, moved in ten frames, then lifted.</summary>
	static void Drag(GameObject go, Vector2 by) {
		// Dragging by (100, -50) gives d = (10, -5); after the ten frames p is exactly the start
		// plus (100, -50).
		Vector2 p = ScreenPoint(go), d = by * (1f / steps);
		Touches(go, true, Finger(0, p, Vector2.zero, TouchPhase.Began));
		for (int i = 0; i < steps; i++) {
			p = p + d;
			// OnDrag reaches the object before each Moved frame, so the object's handler and any
			// script reading Input.touches see the same step.
			Engine.Send(go, "OnDrag", d);
			Touches(go, false, Finger(0, p, d, TouchPhase.Moved));
		}
		Touches(go, true, Finger(0, p, Vector2.zero, TouchPhase.Ended));
		// Cleared after the release, so later frames see no fingers still down.
		Input.touches = new Touch[0];
	}

	/// <summary>Two fingers 200 pixels apart across the object, spread (or closed) in ten frames to factor times that.</summary>
	static void Pinch(GameObject go, float factor) {
		Vector2 c = ScreenPoint(go);
		float half = 100;
		Touches(go, true, Finger(0, c - new Vector2(half, 0), Vector2.zero, TouchPhase.Began), Finger(1, c + new Vector2(half, 0), Vector2.zero, TouchPhase.Began));
		for (int i = 1; i <= steps; i++) {
			// With factor 2, h goes 110, 120, ... 200 and each finger moves 10 pixels outward per
			// frame; the last step reaches exactly 100 × factor because the loop runs from 1 to
			// steps.
			float h = 100 * (1 + (factor - 1) * i / steps), d = h - half;
			half = h;
			Touches(go, false, Finger(0, c - new Vector2(h, 0), new Vector2(-d, 0), TouchPhase.Moved), Finger(1, c + new Vector2(h, 0), new Vector2(d, 0), TouchPhase.Moved));
		}
		// The release frame uses the final half-spread, so with factor 0.5 the fingers end 100
		// pixels apart.
		Touches(go, true, Finger(0, c - new Vector2(half, 0), Vector2.zero, TouchPhase.Ended), Finger(1, c + new Vector2(half, 0), Vector2.zero, TouchPhase.Ended));
		Input.touches = new Touch[0];
	}

	/// <summary>A line for each visible object that shows something: text, sprite, texture, camera or 3D model.</summary>
	public static string Describe() {
		StringBuilder sb = new StringBuilder("--- screen at " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + " s ---\n");
		// Objects are listed in Engine.all order, and only active ones are included.
		foreach (GameObject go in Engine.all.Where(g => g.activeInHierarchy)) {
			List<string> parts = new List<string>();
			UIWidget w = go.GetComponent<UIWidget>();
			UILabel label = w as UILabel;
			if (label != null && label.text != "") parts.Add("\"" + label.text.Replace("\n", " | ") + "\"");
			// Buttons name their sprite after the object, so that sprite name is left out as
			// redundant.
			if (w is UISprite && ((UISprite)w).spriteName != go.name) parts.Add("sprite " + ((UISprite)w).spriteName);
			if (w is UITexture && ((UITexture)w).mainTexture != null) parts.Add("texture " + ((UITexture)w).mainTexture + " " + w.width + "x" + w.height);
			if (go.GetComponent<UIButtonMessage>() != null) parts.Add("button");
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null) parts.Add("progress " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			Camera cam = go.GetComponent<Camera>();
			if (cam != null) parts.Add("camera size " + cam.orthographicSize.ToString("0.00", CultureInfo.InvariantCulture) + " at " + go.transform.position + " turned " + go.transform.eulerAngles);
			Renderer r = go.GetComponent<Renderer>();
			if (r != null) parts.Add("3D" + (r.material.mainTexture != null ? " texture " + r.material.mainTexture : ""));
			Animation a = go.GetComponent<Animation>();
			if (a != null && a.isPlaying) parts.Add("playing " + a.playingClip);
			// An object with nothing to show gets no line, even if it has a widget.
			if (parts.Count == 0) continue;
			if (w != null) {
				if (!w.enabled) parts.Add("disabled");
				// Only a colour that differs from white in red, green or blue is shown; alpha is
				// ignored.
				if (w.color.r != 1 || w.color.g != 1 || w.color.b != 1) parts.Add("colour " + w.color);
				// Positions within 0.01 of the parent's origin are left out.
				if (((Vector2)go.transform.localPosition).magnitude > 0.01f) parts.Add("at " + (Vector2)go.transform.localPosition);
				if (go.transform.eulerAngles.z != 0) parts.Add("turned " + go.transform.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture));
			}
			// A menu button's "Sprite" child whose only part is its sprite gets no line; it
			// appears once it gains a colour or another part.
			if (go.name == "Sprite" && parts.Count == 1) continue;
			// "Sprite" children and objects under an InvAttachmentPoint are named with their
			// parent's name first, as in "MapButton/Sprite", so that equal names are told apart.
			bool inner = go.name == "Sprite" || go.transform.parent != null && go.transform.parent.GetComponent<InvAttachmentPoint>() != null;
			string name = inner ? go.transform.parent.gameObject.name + "/" + go.name : go.name;
			sb.Append(name + ": " + string.Join(", ", parts) + "\n");
		}
		// Shows the item that UIItemSlot holds at that moment, after every object line.
		if (UIItemSlot.held != null) sb.Append("Cursor holds: " + UIItemSlot.held.name + "\n");
		return sb.ToString();
	}
}
