/*
 * Handles clicks on map markers. The first click on a point's marker opens the points submenu on
 * that point; clicking the selected marker again while that submenu is open closes it and clears
 * the selection. The tourist-office marker toggles its own submenu in the same way.
 */
using UnityEngine;

public class MarkerStatic : MonoBehaviour {

	public int indexPunto;

	void Awake(){
		// Points the button's messages at this object, so Click_Marker and Click_Oficina here
		// receive them.
		GetComponent<UIButtonMessage>().target = gameObject;
	}

	public void Click_Marker(){
		if(Puntos.instance.index!=indexPunto){
			MenusManager.instance.OpenSubMenuOption(MenusManager.subMenuSelections.puntos);
			Puntos.instance.Set(indexPunto);
		}
		else{
			if(MenusManager.instance.currentSubMenuSelection==MenusManager.subMenuSelections.puntos){
				MenusManager.instance.ChangeSubMenuOption(MenusManager.subMenuSelections.puntos);
				Puntos.instance.index = -1;
				MapManager.instance.DeselectMarker();
			}			
		}
	}

	public void Click_Oficina(){
		if(MenusManager.instance.currentSubMenuSelection!=MenusManager.subMenuSelections.oficinaturismo){
			MenusManager.instance.OpenSubMenuOption(MenusManager.subMenuSelections.oficinaturismo);
			OficinaTurismo.instance.Show();
		}
		else{
			MenusManager.instance.ChangeSubMenuOption(MenusManager.subMenuSelections.oficinaturismo);
			MapManager.instance.DeselectMarker();
		}
	}
}
