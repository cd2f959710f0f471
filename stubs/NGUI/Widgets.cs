// Replaces NGUI: the widgets the scripts use. Nothing is drawn; the host prints what is visible.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}

	/// <summary>Nothing to rebuild: this replacement draws no geometry.</summary>
	public bool UpdateGeometry(int frame) {
		return true;
	}
}

public class UILabel : UIWidget {
	public string text = "";

	/// <summary>The address of the label's [url=...] link, or null when it has none.</summary>
	public string GetUrlAtPosition(Vector3 worldPos) {
		int start = text.IndexOf("[url=");
		int end = start < 0 ? -1 : text.IndexOf(']', start);
		return end < 0 ? null : text.Substring(start + 5, end - start - 5);
	}
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

/// <summary>Shows its lines, one paragraph each, in its text label.</summary>
public class UITextList : MonoBehaviour {
	public UILabel textLabel;
	public List<string> paragraphs = new List<string>();

	public void Add(string text) {
		paragraphs.Add(text);
		textLabel.text = string.Join("\n", paragraphs);
	}

	public void Clear() {
		paragraphs.Clear();
		textLabel.text = "";
	}
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>Keeps its object at the centre of the screen, moved by relativeOffset times the screen's size, as the UI camera active at its start sees it.</summary>
public class UIAnchor : MonoBehaviour {
	public Vector2 relativeOffset;
	Camera uiCamera;

	void Start() {
		uiCamera = System.Array.Find(FindObjectsOfType<UICamera>(), c => c.gameObject.activeInHierarchy).camera;
	}

	void Update() {
		Vector3 p = uiCamera.ScreenToWorldPoint(new Vector3(Screen.width * (0.5f + relativeOffset.x), Screen.height * (0.5f + relativeOffset.y), 0));
		transform.position = new Vector3(p.x, p.y, transform.position.z);
	}
}

public class UIPanel : MonoBehaviour { }

public class UILocalize : MonoBehaviour { }
