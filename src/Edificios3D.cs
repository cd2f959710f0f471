/*
 * Shows the 3D building view for one map point at a time. It starts at the shared gallery index
 * and writes it back on Hide, so other views resume at the same point. CheckAndSet refreshes the
 * text, then shows the 3D model if the point's bundle is downloaded, or a locked overlay and help
 * button if it isn't.
 */
using UnityEngine;

public class Edificios3D : MonoBehaviour {
	public int index;
	public GameObject camera3D ;
    public Camera cam2D;
	public Transform position3D;
	public static Edificios3D instance;
	public GameObject edificioLocked;
	
	private enum estadosZoom {
			acercar,
			alejar,
			igual	
	}
	
	private estadosZoom estadoZoom;
	
	void Awake() {
		instance = this;
	}
	
	public void Show() {
        index = InformationManager.instance.galleryIndex;
		MenusManager.instance.SetBackGround (false);
		NGUITools.SetActive(camera3D, true);

		CameraOrbit.instance.SetTipo3D (CameraOrbit.tipo3D.edificio);
		
		InformationManager.instance.Show();
		ResizePlugin.instance.SetSize(20);
		CheckAndSet();

	}
	
	public void Hide() {
		InformationManager.instance.galleryIndex = index;
		InformationManager.instance.Set3D(-1);
		NGUITools.SetActive(camera3D, false);
		InformationManager.instance.Hide();
		MenusManager.instance.SetBackGround (true);
		NGUITools.SetActive(edificioLocked, false);
		InformationManager.instance.SetHelpButton(false);
	}

	/// <summary>
	/// Wraps around: with 5 points, Next from index 4 goes to 0, and Previous from 0 goes to 4.
	/// </summary>
	public void Next(){
		index ++;
		if (index >= Puntos.instance.listaPuntos.Length) {
			index = 0;
		}
		CheckAndSet();
	}
	
	public void Previous(){
		index --;
		if (index < 0) {
			index = Puntos.instance.listaPuntos.Length - 1;
		}
		CheckAndSet();
	}
	

	public void CheckAndSet(){

		//la descripcion, nombre e index siempre se cambian independientemente del bundle

		InformationManager.instance.SetText(Puntos.instance.listaPuntos [index].titleKey, Puntos.instance.listaPuntos [index].textKey , true , index +1 , Puntos.instance.listaPuntos.Length);
		if(MyBundleManager.instance.loadedBundles[Puntos.instance.listaPuntos [index].bundleID].isDownloaded ) {
            if (edificioLocked.activeSelf) {
                NGUITools.SetActive(edificioLocked, false);
            }
        
			InformationManager.instance.Set3D(index);
			InformationManager.instance.SetHelpButton( false );
		}
		else{
			InformationManager.instance.Set3D(-1);

			NGUITools.SetActive (edificioLocked, true);			
			InformationManager.instance.SetHelpButton( true );			
		}
	}
}
