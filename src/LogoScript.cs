/*
 * Loads MainScene one second after this object starts.
 */
using UnityEngine;

public class LogoScript : MonoBehaviour {
	
	void Start () 
	{	
		Invoke("OpenMainScene", 1.0f);
	}
	
	private void OpenMainScene()
	{
		Application.LoadLevel("MainScene");
	}
}
