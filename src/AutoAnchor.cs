using UnityEngine;

public class AutoAnchor : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Shifts up by 5% of screen height; GetComponent throws if UIAnchor missing.
		GetComponent<UIAnchor>().relativeOffset = new Vector2(0.0f, 0.05f);
	}
}
