/*
 * Empty component: Start has no body, so it does nothing.
 */
using UnityEngine;

public class ScreenResizer : MonoBehaviour {

	void Start () {

	}

}
