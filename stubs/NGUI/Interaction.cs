// Replaces NGUI: cameras, dragging, button messages and NGUITools as the scripts use them.
using UnityEngine;

public class UICamera : MonoBehaviour {
	public bool useTouch = true;
	/// <summary>Where the last tap hit; the host sets it.</summary>
	public static RaycastHit lastHit;
}

/// <summary>Sends its function to the target (itself when none is set), with the button as argument.</summary>
public class UIButtonMessage : MonoBehaviour {
	public enum Trigger { OnClick, OnPress, OnRelease }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick() {
		if (trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool isPressed) {
		if (trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	void Send() {
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public class UIDragObject : MonoBehaviour {
	public Transform target;

	/// <summary>Nothing to recompute: this replacement does not constrain drags.</summary>
	public void UpdateBounds() { }
}

public class UIDragResize : MonoBehaviour {
	public UIWidget target;
	public int minHeight = 100;
}

/// <summary>Keeps the camera's view inside the widgets under rootForBounds.</summary>
public class UIDraggableCamera : MonoBehaviour {
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;

	public bool ConstrainToBounds(bool immediate) {
		float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
		foreach (UIWidget w in rootForBounds.gameObject.GetComponentsInChildren<UIWidget>()) {
			Vector3 c = w.transform.position, s = w.transform.lossyScale;
			minX = System.Math.Min(minX, c.x - w.width * s.x / 2);
			maxX = System.Math.Max(maxX, c.x + w.width * s.x / 2);
			minY = System.Math.Min(minY, c.y - w.height * s.y / 2);
			maxY = System.Math.Max(maxY, c.y + w.height * s.y / 2);
		}
		Camera cam = GetComponent<Camera>();
		float halfH = cam.orthographicSize, halfW = halfH * Screen.width / Screen.height;
		Vector3 p = transform.position;
		Vector3 q = new Vector3(Within(p.x, minX + halfW, maxX - halfW), Within(p.y, minY + halfH, maxY - halfH), p.z);
		transform.position = q;
		return q.x != p.x || q.y != p.y;
	}

	static float Within(float v, float min, float max) {
		return min > max ? (min + max) / 2 : Mathf.Clamp(v, min, max);
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if (go != null) go.SetActive(state);
	}

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) {
		return Random.Range(min, max + 1);
	}
}
