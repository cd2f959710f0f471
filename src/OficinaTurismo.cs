/*
 * Manages the tourist-office submenu. Show fills the information panel with the office text and
 * image, highlights the office's map marker and passes a size of 400 to ResizePlugin. Hide removes
 * the map image, hides the panel and clears the marker selection.
 */
using UnityEngine;

public class OficinaTurismo : MonoBehaviour {
	public static OficinaTurismo instance;
	public GameObject mark;
	public float longitude;
	public float latitude;
	public Texture imagen;

	void Awake(){
		instance = this;
	}

	public void Show () {
		print("Show Como Llegar");

		InformationManager.instance.Show();
		InformationManager.instance.SetText(string.Empty,"textooficinaturismo",false,0,0);
		MapManager.instance.CenterOnMarker(mark,true);
		InformationManager.instance.SetMapOficinaImage(imagen);

		ResizePlugin.instance.SetSize(400);
	}
	
	public void Hide () {
		print("Hide Como Llegar");
		InformationManager.instance.SetMapImage(false);
		InformationManager.instance.Hide();
		MapManager.instance.DeselectMarker();
	}
}
