/*
 * Keeps an on-screen debug log: Insert appends lines to a text list, and Show toggles the window,
 * clearing the list whenever it closes.
 */
using UnityEngine;

public class DebugManager : MonoBehaviour {
	public static DebugManager instance;
	
	public GameObject debugWindow;
	public UITextList debugList;
	public bool opened;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		opened = false;
		Insert ("Start DebugManager");
	}

	public void Show() {
		opened = !opened;
		NGUITools.SetActive (debugWindow , opened);

		//se limpia si esta cerranda la ventana
		if (!opened) {
			debugList.Clear ();
		}
	}

	public void Insert(string message) {
		debugList.Add (message);
	}
	
	public void Clear(string message) {
	}
}
