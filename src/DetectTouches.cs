/*
 * Forwards NGUI press and release on this object to CameraOrbit, allowing drag orbiting only while
 * pressed.
 */
using UnityEngine;

public class DetectTouches : MonoBehaviour {

	void OnPress(bool press) {
		CameraOrbit.instance.Orbit (press);
	}
}
