/*
 * Tags a menu button with the main menu entry it selects.
 */
using UnityEngine;

public class MenuOption : MonoBehaviour {
	public MenusManager.menuSelections option;
}
