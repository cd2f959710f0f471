/*
 * Shows and hides a single panel through NGUI activation.
 */
using UnityEngine;

public class GalleryManager : MonoBehaviour {

	public GameObject panel;

	public void Show() {
		NGUITools.SetActive (panel, true);
	}

	public void Hide() {
		NGUITools.SetActive (panel, false);
	}
}
