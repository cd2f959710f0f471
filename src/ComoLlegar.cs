/*
 * Shows the information panel with the localized directions text under an empty title, sizes it to
 * 392, and hides the panel on request.
 */
using UnityEngine;

public class ComoLlegar : MonoBehaviour {

	public void Show() {
	
		print ("Show Como Llegar");
		InformationManager.instance.Show ();
		InformationManager.instance.SetText (string.Empty, Localization.Get("textocomollegar") , false, 0 ,0);
		ResizePlugin.instance.SetSize (392);
	}

	public void Hide() {
		print ("Hide Como Llegar");
		InformationManager.instance.Hide ();
	}
}
