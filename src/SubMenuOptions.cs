/*
 * Describes one submenu entry. It works like MenuOptions but tints the button's "Sprite" child
 * with the submenu's selected or normal colors as it shows or hides its manager.
 */
using UnityEngine;

[System.Serializable]
public class SubMenuOptions {
	public string opcion;
	public MonoBehaviour manager;
	public GameObject button;

	public void Select(bool s){
		if(s){
			manager.SendMessage("Show");
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = MenusManager.instance.selectedSubMenuColor;
		}
		else{
			manager.SendMessage("Hide");
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = MenusManager.instance.normalSubMenuColor;
		}
	}
}
