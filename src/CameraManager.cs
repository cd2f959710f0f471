using UnityEngine;
using System.Collections;

public class CameraManager : MonoBehaviour {

	public GameObject ARCamera;
	public GameObject opacityPanel;
	public static CameraManager instance;

	public Transform bookARTransform;

	public bool trackingObject;

	public bool isBook;


	public void Awake(){
		instance = this;
	}

	// Use this for initialization
	void Start () {

		PrepareArTargets(false);
	}
	
	public void Show(){
		Libros3D.instance.index = -1;//para que pueda hacer el get tracked data

		StartCoroutine ("WaitForCamera");
		InformationManager.instance.ShowARInformation ();
		InformationManager.instance.SetTextInArInformationLabel (Localization.Get ("mensaje_ar"));

		PrepareArTargets (true);
	}

	public void PrepararLibroFantasmaEnAR(){
	}

	public void PrepararLibroFantasmaEn3D(){
	}

	/// <summary>
	/// id3D must index Puntos.listaPuntos, and that point's bundleID must index loadedBundles.
	/// </summary>
	public void OnGetTrackedData(TrackData data){
		int bundleId = Puntos.instance.listaPuntos [data.id3D].bundleID;

		// A tipo3D 0 building shows whether or not its bundle is downloaded; other types need
		// their bundle, or the locked placeholder is prepared.
		if (MyBundleManager.instance.loadedBundles [bundleId].isDownloaded || data.tipo3D == 0) { // obje interactivo o que ya ha sido descargado
			InformationManager.instance.SetTrackedInfo (data);//se actualiza el label de tituloAr y creditos
			NGUITools.SetActive (Libros3D.instance.libro3DLocked, false);
			if (data.tipo3D == 0) {
				Puntos.instance.listaPuntos[data.id3D].edificio3D.SetActive(true);

				// Stop before Play restarts the animation from the start each time the target is
				// found again.
				Puntos.instance.listaPuntos[data.id3D].edificio3D.animation.Stop();
				Puntos.instance.listaPuntos[data.id3D].edificio3D.animation.Play();


			} else {
				Puntos.instance.listaPuntos[data.id3D].libro3D.SetActive(true);
				
			}
		} else { // Es un tipo 3 (modelo), tiene bundle y no esta descargado
			InformationManager.instance.SetTextInArInformationLabel ("Has encontrado una imagen!");

			InformationManager.instance.Hide ();
			InformationManager.instance.SetHelpButton(true);//se pone el texto de encuentra para descargar

			if (data.tipo3D != 0) {
				Libros3D.instance.PrepareLockedBook ();//se prepara el niño con la llave y el pergamino para descargar
			}

		}
		InformationManager.instance.SetTrackingStatus(true);

	}

	/// <summary>
	/// Takes the same branch as OnGetTrackedData, so the object hidden here is the one shown there.
	/// </summary>
	public void OnLostTrackedData(TrackData data){

		Libros3D.instance.ShowButtons (false, false);

		InformationManager.instance.SetTrackingStatus (false);

		int bundleId = Puntos.instance.listaPuntos [data.id3D].bundleID;

		if (MyBundleManager.instance.loadedBundles [bundleId].isDownloaded || data.tipo3D == 0) { // obje interactivo o que ya ha sido descargado
			if (data.tipo3D == 0) {
				Puntos.instance.listaPuntos[data.id3D].edificio3D.SetActive(false);
			} else {
				Puntos.instance.listaPuntos[data.id3D].libro3D.SetActive(false);
			}
		} else {
			if (data.tipo3D != 0) {
				NGUITools.SetActive (Libros3D.instance.libro3DLocked, false);
			}
		}
	}


	public void PrepareArTargets(bool prepare){
	}

	void Update(){
		// Book buttons are repositioned every frame, but only while a book is tracked in the
		// camera menu.
		if (MenusManager.instance.currentMenuSelection == MenusManager.menuSelections.camera && trackingObject && isBook) {
			Libros3D.instance.RecalcularBotonesAR();
		}


	}
	
	public IEnumerator WaitForCamera(){
		// The panel covers the screen during the 0.1 second wait before the camera turns on.
		NGUITools.SetActive (opacityPanel, true);

		yield return new WaitForSeconds (0.1f);

		NGUITools.SetActive (ARCamera, true);
		
		NGUITools.SetActive (opacityPanel, false);
		MenusManager.instance.SetBackGround (false);
	}

	public void Hide(){

		InformationManager.instance.SetHelpButton (false);

		NGUITools.SetActive (ARCamera, false);
		MenusManager.instance.SetBackGround (true);
		InformationManager.instance.HideARInformation ();
		InformationManager.instance.Hide ();//se oculta de lo trackeado


	}
}
