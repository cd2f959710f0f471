/*
 * Steps through a list of videos and shows each one's name and description with a clickable link
 * through the shared InformationManager panel. Show resets to the first video; Next and Previous
 * wrap around at either end. OnLinkClick opens whichever link the clicked label reports.
 */
using UnityEngine;


[System.Serializable]
public class Video{
	public string nombre;
	public string descripcion;
	public string url;
	public string duracion;
}


public class Videos : MonoBehaviour {
	
	[SerializeField]public Video[] videoList;
	public int index = 0;
	
	public void Show(){
		
		InformationManager.instance.Show();
		
		index = 0;
		SetVideoText();
		ResizePlugin.instance.SetSize(120);
		
	}
	
	//Ocultar
	public void Hide(){
		InformationManager.instance.Hide();
	}
	
	//Siguiente video
	public void Next(){
		index++;
		if(index >= videoList.Length){
			index = 0;
		}
		SetVideoText();
	}
	
	//Video anterior
	public void Previous(){
		index--;
		if(index < 0){
			index = videoList.Length - 1;
		}
		SetVideoText();
	}
	
	private void SetVideoText(){
		
		// The url and colour tags make the label draw a red link; index+1 gives a one-based
		// position, such as 2 of 5.
		InformationManager.instance.SetText(videoList[index].nombre, videoList[index].descripcion + "\n\n[url=" + videoList[index].url + "][ff0000]VER EL VIDEO[-][/url] ",true, index+1, videoList.Length);
		
	}
	
	public void OnLinkClick(GameObject go){
		UILabel lbl = go.GetComponent<UILabel> ();
        
        // Uses the world point of the last UI raycast hit; only a non-empty URL is opened.
        string url = lbl.GetUrlAtPosition(UICamera.lastHit.point);
        if(!string.IsNullOrEmpty(url)){Application.OpenURL(url);}

        Debug.Log("Clicked on: " + url);
		if(!string.IsNullOrEmpty(url)){Debug.Log("open url");}
	}
}
