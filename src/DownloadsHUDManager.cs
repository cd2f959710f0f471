/*
 * Drives the download window for one map point's asset bundle. SetCurrentDownload stores the point
 * and, if its bundle isn't downloaded yet, opens the window, which PrepareDownload fills with the
 * point's image, name and size. DownloadBundle and CancelDownload hand off to MyBundleManager and
 * swap the download and cancel buttons. A PlayerPrefs entry keyed by the bundle id is written as 0
 * when the prompt appears and as 1 when the loading window opens.
 */
using UnityEngine;

public class DownloadsHUDManager : MonoBehaviour {
	public static DownloadsHUDManager instance;

	public GameObject window;
	
	public GameObject botonDescargas;
	
	public Punto puntoDisponible;
	
	public UITexture texturaPuntoActual;
	public UITexture texturaBordeImagen;

	public UILabel labelNombre;
	public UILabel labelPesoDescarga;

	public GameObject botonDescargar;
	public GameObject botonCancelar;
	public GameObject botonSalir;
	
	public GameObject MessageWindow;
	public GameObject LoadingWindow;
	public GameObject closeLoadingWindowButton;
	
	public bool waitingLoading;
	
	/// <summary>
	/// instance is set in Start rather than Awake, so it stays unset for calls made before this
	/// component's first Start.
	/// </summary>
	void Start () {		
		instance = this;
	}
	
	public void Show(){
		NGUITools.SetActive(window, true);
		PrepareDownload ();
	}
	
	public void Hide(){				
		NGUITools.SetActive (window, false);
	}
	
	public void ShowDownloadsButton(bool s){
		NGUITools.SetActive (botonDescargas, s);
	}
	
    /// <summary>
    /// When the bundle is already downloaded, puntoDisponible is still updated but the window stays
    /// closed.
    /// </summary>
    public void SetCurrentDownload(Punto puntoEncontrado) {
        puntoDisponible = puntoEncontrado;
        if (!MyBundleManager.instance.loadedBundles [puntoDisponible.bundleID].isDownloaded) {
            Show();
            PlayerPrefs.SetInt( puntoDisponible.bundleID.ToString() , 0 );
            NGUITools.SetActive( MapManager.instance.opacityPanel , false );
        }
    }

	/// <summary>
	/// Needs puntoDisponible and its imagenMapa set; the preview takes the texture's pixel size,
	/// and a packageWeight of 12 reads "(12 MB)".
	/// </summary>
	public void PrepareDownload () {
		NGUITools.SetActive (botonDescargar, true);
		NGUITools.SetActive (botonCancelar, false);
		HideProgressBars();
		
		texturaPuntoActual.mainTexture = puntoDisponible.imagenMapa;	
		labelPesoDescarga.text = "("+puntoDisponible.packageWeight+" MB)";
		texturaPuntoActual.SetDimensions(Mathf.RoundToInt(puntoDisponible.imagenMapa.width),Mathf.RoundToInt(puntoDisponible.imagenMapa.height));
		
		labelNombre.text = puntoDisponible.Nombre;
	}
	
	public void DownloadBundle () {
		NGUITools.SetActive (botonDescargar, false);
		NGUITools.SetActive (botonCancelar, true);
        int i = puntoDisponible.bundleID;
        MyBundleManager.instance.DownloadPackage (MyBundleManager.instance.loadedBundles[i] , MyBundleManager.instance.URL);
	}
	
	public void CancelDownload () {
		NGUITools.SetActive (botonCancelar, false);
		MyBundleManager.instance.CancelDownload ();
		HideProgressBars();
	}

	public void HideProgressBars() {
		NGUITools.SetActive (MyBundleManager.instance.miniProgressBar, false);
		NGUITools.SetActive (MyBundleManager.instance.progressBar, false);
	}
	
	public void ShowOnDownload() {
			NGUITools.SetActive(window , true);	
	}
	
	public void DownloadCancelledSuccesfully () {
		NGUITools.SetActive (MessageWindow, true);
	}
	
	public void ShowMessageWindow() {
		NGUITools.SetActive (MessageWindow, true); 
	}
	
	public void HideMessageWindow() {
		NGUITools.SetActive (MessageWindow, false); 
		NGUITools.SetActive (window , false);		
		HideProgressBars();
	}
	
	/// <summary>
	/// The close button stays hidden until AllowCloseLoadingWindow runs, which also clears
	/// waitingLoading.
	/// </summary>
	public void ShowLoadingWindow () {
        PlayerPrefs.SetInt( puntoDisponible.bundleID.ToString() , 1 );
		waitingLoading = true;
		NGUITools.SetActive (LoadingWindow, true);
		NGUITools.SetActive (closeLoadingWindowButton, false);
	}
	
	public void CloseLoadingWindow () {
		NGUITools.SetActive (LoadingWindow, false);
		NGUITools.SetActive (window , false);
		HideProgressBars();
	}
	
	public void AllowCloseLoadingWindow() {
		waitingLoading = false;
		NGUITools.SetActive (Puntos.instance.downloadPointButton, false);
		NGUITools.SetActive (closeLoadingWindowButton, true);
	}
}
