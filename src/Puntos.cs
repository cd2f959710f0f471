using UnityEngine;

[System.Serializable]
//Datos de cada punto en el mapa
public class Punto{
	
	public string Nombre;
	public string titleKey;
	public string textKey;
	public float latitude		= 0;									//Latitud real del punto
	public float longitude		= 0;									//Longuitud real del punto
	public Vector2 diff			= Vector2.zero;							//Desplazamiento en metros del mapa a partir de la latitud y longuitud
	public int bundleID;												//ID para descargar el bundle relacioando con este punto
	public string packageWeight;										//Peso del bundle que se mostrara en el hud de descargas
	public GameObject mark;												//Marca en el mapa representando el punto en el mapa
	public GameObject edificio3D;										//Objeto que representa el edificio 3D
	public GameObject libro3D;											//Objeto que representa el libro 3D
	[SerializeField]public Pagina[] paginas;							//Paginas que contiene este punto
	public Transform arParent;											//Portador del edificio en el el objeto del ARCamera
	public Transform arBookParent;										//Portador del libro en el el objeto del ARCamera
	public AnimationClip openBookAnim;									//Clip de animacion del libro cuando se abre
	public bool hidden			= false; 								//Si el punto está activo o no
	public string tag;													//Tag para identificar el punto actual
	public Texture imagenMapa;											//Textura de la imagen en el mapa donde se situará el punto
		
	public SkinnedMeshRenderer	portadaLibro;							//Malla de la cubierta del libro
	public SkinnedMeshRenderer	hoja;									//Malla de la hoja del libro
	public string portadaTextureName;									//Nombre de la textura de la cubierta

}

[System.Serializable]
//Datos de las pagines del libro del punto actual
public class Pagina{

	public string textKey;												//Texto de la pagina
	public AnimationClip clip;											//Clip de animacion de la pagina con la textura actual
	public string textureName;											//Nombre de la textura de la pagina del libro que se mostrará
	
	public SkinnedMeshRenderer skMesh;									//Refencia al skinMeshRenderer donde se situará la textura
}



/// <summary>
/// Single instance that holds every map point and the index of the one being shown.
/// </summary>
public class Puntos : MonoBehaviour {
	
	
	[SerializeField]public Punto[] listaPuntos;							//Lista de puntos	
	[HideInInspector]public int index;									//Indice actual de los puntos
	public static Puntos instance;										//Instancia unica del script Puntos
	
	//Almacenar los botones de descarga
	public GameObject downloadPointButton;
	public GameObject downloadedSprite;
	
	void Awake () {														//Registramos la instancia del script
		instance = this;
		// -1 means no point is selected. GetCurrentPointTag and ConfigurePointInfo index the array
		// directly, so Show or Set must run first.
		index = -1;
	}
	
	public void Show(){													//Mostrar el HUD del punto
		index = 0;														//Seteamos el indice del punto a 0
		InformationManager.instance.Show();								//Activamos el script que se encarga de mostrar la información de los puntos
		InformationManager.instance.SetFotosButton(true);
		InformationManager.instance.SetEstoyAquiButton(true);
		ConfigurePointInfo();
		// 400 is above the 200 threshold in ResizePlugin.SetSize, so the resize handle stays
		// usable for points.
		ResizePlugin.instance.SetSize(400);
	}
	
	public void Hide(){
		NGUITools.SetActive(downloadPointButton, false);
		NGUITools.SetActive(downloadedSprite, false);
		InformationManager.instance.SetFotosButton(false);
		InformationManager.instance.SetEstoyAquiButton(false);
		InformationManager.instance.Hide();
		InformationManager.instance.SetMapImage(false);
		MapManager.instance.DeselectMarker();
	}
	
	public string GetCurrentPointTag(){									//Returna el tag del punto actual
		
		return listaPuntos[index].tag;
		
	}
	
	/// <summary>
	/// ind is not range-checked and must lie within listaPuntos.
	/// </summary>
	public void Set(int ind){											//Poner el indice actual del punto a uno determinado
		
		index = ind;
		ConfigurePointInfo();
		
	}
	
	public void DownloadPointFromButton(){
			// The download HUD opens only when no bundle download is running. Otherwise the click
			// is ignored.
			if(!MyBundleManager.instance.downloading){ //check if downloading
				//descargar
				DownloadsHUDManager.instance.SetCurrentDownload(listaPuntos[index]);
				DownloadsHUDManager.instance.Show();
			}
	}
	
	public void ConfigurePointInfo(){
		Debug.Log("index:" + index);
		// The position passed is 1-based, e.g. index 0 of 8 points shows as 1 of 8.
		InformationManager.instance.SetText(listaPuntos[index].titleKey, listaPuntos[index].textKey, true, index+1, listaPuntos.Length);	//Seteamos el texto actual del punto encima del mapa eswcalando el hud
		MapManager.instance.CenterOnMarker(listaPuntos[index].mark,true);												//Centramos el mapa con la marca del punto
		InformationManager.instance.SetMapImage(listaPuntos[index].imagenMapa);											//Posicionamos la imagen del mapa
		
		//Mostrar informacion de descargado o no
		
		if(PlayerPrefs.HasKey(listaPuntos[index].bundleID.ToString())){
			int state = PlayerPrefs.GetInt(listaPuntos[index].bundleID.ToString());
			
			Debug.Log("Esta visto el punto:"+listaPuntos[index].Nombre);
			
			if(state == 0){//Falta descargar
				Debug.Log("El estado de descarga es 0.");
				NGUITools.SetActive(downloadedSprite, false);
				NGUITools.SetActive(downloadPointButton, true);
			}else{//Ya descargada
				Debug.Log("El estado de descarga es 1.");
				NGUITools.SetActive(downloadPointButton, false);
				NGUITools.SetActive(downloadedSprite, true);
			}
			
		}else{
			
			Debug.Log("No esta visto el punto:"+listaPuntos[index].Nombre);
			NGUITools.SetActive(downloadPointButton, false);
			NGUITools.SetActive(downloadedSprite, false);
		}
		
	
	}
	
	/// <summary>
	/// Next wraps from the last point to 0, and Previous wraps from 0 to Length-1. With an empty
	/// list both still index the array and throw.
	/// </summary>
	public void Next(){													//Siguiente indice
		index++;														//Incrementa uno el indice
		if(index >= listaPuntos.Length){								//Comprueba que no nos hayamos salido del array
			index = 0;
		}
		ConfigurePointInfo();
	}
	
	public void Previous(){												//Indice anterior
		index--;														//Decrementa uno el indice
		if(index < 0){													//Comprueba que no nos hayamos salido del indice 
			index = (listaPuntos.Length - 1);
		}
		ConfigurePointInfo();
	}
	
	
}
