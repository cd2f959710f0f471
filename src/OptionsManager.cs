using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds the interface language index, switches languages and mutes music. currentLanguage indexes
/// idiomas directly.
/// </summary>
public class OptionsManager : MonoBehaviour {

	public int currentLanguage;				//Idioma actual
	
	[SerializeField]public Idioma[] idiomas;	//Array de classe personalizada tipo idioma para guardar los datos del idioma actual
	
	public UISprite spriteIdioma;					//Icono del sprite del idioma
	public UILabel labelIdioma;					//Etiqueta de texto del idioma

	public AudioSource audioSource;				//Variable para guardar el audioSource de la musica
	
	void Awake(){

	}
	
	//Boton de desactivar sonido
	public void SetMusic(GameObject uiSprite){
		// The icon is picked from the new mute state, so after each call it matches the audio.
		audioSource.mute = !audioSource.mute;
		if (audioSource.mute){

			uiSprite.GetComponent<UISprite>().spriteName = "hud_sonido_no";
		} else {
			uiSprite.GetComponent<UISprite>().spriteName = "hud_sonido_si";
		}
	}
	
	
	//Prueba de asetbundle
	public IEnumerator DownloadTest(){
		WWW download = new WWW("http://assets.example/appassets/iphone_punto_5_paseo_colon.unity3d");
		// Polls once per frame until done. An error throws, which ends the coroutine.
		while(!download.isDone){
			yield return null;
			
		}
		
		if(download.error != null){
			Debug.Log(download.size);
			throw new Exception("AssetBundle - WWW download:"+download.error);
		}
	}
	
	void Start () {
	
		currentLanguage = 0;		//Idioma inicial
		// The CSV is loaded before a language is set, because the language is picked from this
		// table.
		Localization.LoadCSV(Resources.Load("Localization") as TextAsset);	//Cargamos el documento csv
		Localization.language = idiomas[currentLanguage].idioma;			//Seteamos el idioma actual
		
	}
	
	public void ChangeLanguage(){
		
		
		currentLanguage++;													//Añadimos uno al idioma actual
		
		// Wraps after index 2, so only idiomas[0..2] are ever cycled. The array needs at least
		// three entries.
		if(currentLanguage == 3){											//Posteriormente comprobamos que no se haya salido del array de idiomas
			currentLanguage = 0;
		}
		
		labelIdioma.text = idiomas[currentLanguage].languageText;			//Seteamos el texto del idioma actual
		Localization.language = idiomas[currentLanguage].idioma;			//Seteamos el idioma actual
		//Actualizamos los labels
		InformationManager.instance.RefreshText();						
		
	}
	
}
