/*
 * Keeps at most one main menu and one submenu open at a time. A click passes the button object,
 * and that object's MenuOption or SubMenuOption names the entry. The enum value indexes
 * menuOptions or subMenuOptions directly, and each entry's Select shows or hides its manager.
 * Previous and Next clicks go to the open submenu's manager if there is one, otherwise to the open
 * main menu's.
 */
using UnityEngine;

public class MenusManager : MonoBehaviour {
	public static MenusManager instance;
	/// <summary>
	/// Values double as indices into menuOptions, so the inspector array must follow this order;
	/// none marks that no menu is open.
	/// </summary>
	public enum menuSelections{
		credits = 0,
		language = 1,
		map = 2,
		gallery = 3,
		camera = 4,
		none = 5
	}

	/// <summary>
	/// Values double as indices into subMenuOptions, in this order; none marks that no submenu is
	/// open.
	/// </summary>
	public enum subMenuSelections{
		historia = 0,
		puntos = 1,
		comollegar = 2,
		fotografias = 3,
		videos = 4,
		edificios3D = 5,
		libros3D = 6,
		oficinaturismo = 7,
		none = 8
	}

	public MenuOptions[] menuOptions;
	public SubMenuOptions[] subMenuOptions;
	public GameObject generalBackGround;
	public Color selectedColor;
	public Color normalColor;

	public Color selectedSubMenuColor;
	public Color normalSubMenuColor;

	public AudioClip clickMenuOption;

	public AudioClip click_button_sound;

	public menuSelections currentMenuSelection;
	public subMenuSelections currentSubMenuSelection;

	void Awake(){
		Screen.fullScreen = false;
		instance = this;
		currentMenuSelection = menuSelections.none;
		currentSubMenuSelection = subMenuSelections.none;
	}

	public void Click_MenuOption(GameObject go){
		ChangeMenuOption(go.GetComponent<MenuOption>().option);
		Camera.main.audio.PlayOneShot(clickMenuOption,0.7f);
	}

	public void Click_SubMenuOption(GameObject go){
		ChangeSubMenuOption(go.GetComponent<SubMenuOption>().option);
		Camera.main.audio.PlayOneShot(clickMenuOption,0.4f);
	}

	/// <summary>
	/// Clicking the open menu closes it along with any open submenu. Clicking another menu closes
	/// the current menu and submenu before opening the new one. Either way the submenu state ends
	/// as none, and the help button is hidden first.
	/// </summary>
	public void ChangeMenuOption(menuSelections newOption){
		InformationManager.instance.SetHelpButton(false);
		if(newOption == currentMenuSelection){
			menuOptions[(int)newOption].Select(false);
			if(currentSubMenuSelection!=subMenuSelections.none){
				subMenuOptions[(int)currentSubMenuSelection].Select(false);
			}
			currentMenuSelection = menuSelections.none;
		}
		else{
			if(currentMenuSelection!=menuSelections.none){
				menuOptions[(int)currentMenuSelection].Select(false);
			}
			if(currentSubMenuSelection!=subMenuSelections.none){
				subMenuOptions[(int)currentSubMenuSelection].Select(false);
			}
			menuOptions[(int)newOption].Select(true);
			currentMenuSelection = newOption;
		}
		currentSubMenuSelection = subMenuSelections.none;
	}

	/// <summary>
	/// Toggles: a second request for the open submenu closes it; otherwise the previous submenu is
	/// hidden before the new one is shown.
	/// </summary>
	public void ChangeSubMenuOption(subMenuSelections newOption){
		if(newOption == currentSubMenuSelection){
			subMenuOptions[(int)newOption].Select(false);
			currentSubMenuSelection = subMenuSelections.none;
		}
		else{
			if(currentSubMenuSelection!=subMenuSelections.none){
				subMenuOptions[(int)currentSubMenuSelection].Select(false);
			}
			subMenuOptions[(int)newOption].Select(true);
			currentSubMenuSelection = newOption;
		}
	}

	/// <summary>
	/// Unlike ChangeSubMenuOption, this never closes anything, so asking for the submenu that is
	/// already open leaves it open.
	/// </summary>
	public void OpenSubMenuOption(subMenuSelections newOption){
		if(newOption != currentSubMenuSelection){
			if(currentSubMenuSelection!=subMenuSelections.none){
				subMenuOptions[(int)currentSubMenuSelection].Select(false);
			}
			subMenuOptions[(int)newOption].Select(true);
			currentSubMenuSelection = newOption;
		}
	}

	public void SetBackGround(bool s){
		NGUITools.SetActive(generalBackGround,s);
	}

	/// <summary>
	/// Sends by method name, so the target manager needs a Previous method; Click_Next does the
	/// same with Next.
	/// </summary>
	public void Click_Previous(){
		Camera.main.audio.PlayOneShot(click_button_sound,0.5f);
		if(currentSubMenuSelection!=subMenuSelections.none){
			subMenuOptions[(int)currentSubMenuSelection].manager.SendMessage("Previous");
		}
		else{
			menuOptions[(int)currentMenuSelection].manager.SendMessage("Previous");
		}
	}

	public void Click_Next(){
		Camera.main.audio.PlayOneShot(click_button_sound,0.5f);
		if(currentSubMenuSelection!=subMenuSelections.none){
			subMenuOptions[(int)currentSubMenuSelection].manager.SendMessage("Next");
		}
		else{
			menuOptions[(int)currentMenuSelection].manager.SendMessage("Next");
		}
	}
}
