using UnityEngine;

public class ResizePlugin : MonoBehaviour {

	public GameObject scrollBar;											//Referencia a la scrollBar vertical

	
	public UIDragResize uidr;
	public static ResizePlugin instance;

	private bool enable;


	void Awake () {
		instance = this;
	}

	void Update () {
		// Within 25 units of the minimum height the scroll bar is hidden. Above that it is only
		// activated when it is off, so SetActive is not called every frame.
		if (uidr.target.height <= uidr.minHeight + 25) {					//Se comprueba si se ha llegado a la altura mas pequeña del resizer
				NGUITools.SetActive(scrollBar, false);						//Si es asi, se desactiva la scrollBar
		} else {
				if(!scrollBar.activeSelf){									//Si no, comprueba si se esta desactivada
						NGUITools.SetActive(scrollBar, true);				//Y se activa
				}
		}
	}


	public void SetSize(int h){												//Funcion para resizar el resizer en funcion del scrollView y la altura del texto
		Debug.Log("SetSize:"+h);
		uidr.target.SetDimensions(450,h);
		// Heights above 200 enable the handle, e.g. 400 for points and 120 for videos, which
		// disables it. The change applies one second later in ReDrawResizer.
		enable = h > 200;
		Invoke("ReDrawResizer",1.0f);
	}

	public void ReDrawResizer(){											//Esta funcion se llama despues de un segundo para refrescar el resizer

		uidr.enabled = enable;
		uidr.GetComponent<UISprite>().enabled = enable;
		uidr.GetComponent<UISprite>().UpdateGeometry(0);

	}


}
