using UnityEngine;

public class SubMenuOption : MonoBehaviour {

	/// <summary>
	/// Marks which submenu entry this object stands for. The value is set in the Inspector.
	/// </summary>
	public MenusManager.subMenuSelections	option;								//Opcion del menu que esta seleccionada
	
}
