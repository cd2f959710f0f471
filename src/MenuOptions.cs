/*
 * Describes one main-menu entry. Select sends Show or Hide to its manager and tints the button's
 * "Sprite" child with MenusManager's selected or normal color.
 */
using UnityEngine;

[System.Serializable]
public class MenuOptions {
	public string opcion;
	public MonoBehaviour manager;
	public GameObject button;

	public void Select(bool s){
		if(s){
			manager.SendMessage("Show");
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = MenusManager.instance.selectedColor;
		}
		else{
			manager.SendMessage("Hide");
			button.transform.FindChild("Sprite").GetComponent<UISprite>().color = MenusManager.instance.normalColor;
		}
	}
}
