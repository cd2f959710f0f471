/*
 * Holds the gallery state for 3D books: which point's book is selected and which page it is on.
 * Show and Hide trade the selected index with InformationManager.galleryIndex. Next and Previous
 * wrap the index and call CheckAndSet, which loads a downloaded book or shows a locked
 * placeholder. Arrow buttons are placed by projecting anchors on the book model into the 2D UI
 * camera.
 */
using UnityEngine;

public class Libros3D : MonoBehaviour {

	public int index;
	/// <summary>
	/// 0 means the cover or closed book; higher values are 1-based page numbers.
	/// </summary>
	public int currentPage = -1;
	public GameObject camera3D;	
	public Camera cameraAR;
	public Transform position3D;
	
	public static Libros3D instance;
	
	public GameObject libro3DLocked;
	public GameObject libro3DLockedParent;
	
	public GameObject botonAnterior;
	public GameObject botonSiguiente;
	
	private enum estadosZoom {acercar, alejar, igual};
	private estadosZoom estadoZoom;
	
	private void Awake()
	{
		instance = this;
	}

	public void Show()
	{
		index = InformationManager.instance.galleryIndex;
		currentPage = 0;
		MenusManager.instance.SetBackGround(false);
		
		NGUITools.SetActive(camera3D, true);
		CameraOrbit.instance.SetTipo3D(CameraOrbit.tipo3D.libro);
		InformationManager.instance.Show();
		
		CheckAndSet();
	}
	
	public void Hide()
	{
		// The index is saved before the 3D book is cleared, so the next Show reopens at the same
		// book.
		InformationManager.instance.galleryIndex = index;
		NGUITools.SetActive(camera3D, false);
		InformationManager.instance.Hide();
		MenusManager.instance.SetBackGround(true);
	
		instance.ShowButtons(false, false);
		InformationManager.instance.Set3DBook(-1);
		
		NGUITools.SetActive(libro3DLocked, false);
		InformationManager.instance.SetHelpButton(false);
	}
	
	public void LoadBook()
	{		
		InformationManager.instance.LoadBookTextures(Puntos.instance.listaPuntos[index], MyBundleManager.instance.loadedBundles[Puntos.instance.listaPuntos[index].bundleID].isDownloaded);
			
		NGUITools.SetActive(libro3DLocked, false);
			
		InformationManager.instance.Set3DBook(index);
	}
	
	public void Next()
	{
		index++;
		
		// Wraps around: with 5 points, index 4 goes to 0.
		if(index >= Puntos.instance.listaPuntos.Length)
		{
			index = 0;
		}
		
		CheckAndSet();
	}
	
	public void CheckAndSet()
	{		
		InformationManager.instance.SetText(Puntos.instance.listaPuntos[index].titleKey, Puntos.instance.listaPuntos[index].textKey, true, (index + 1), Puntos.instance.listaPuntos.Length);
		
		// A book is shown only when its model exists and its bundle has been downloaded; otherwise
		// the locked book and the help button are shown.
		if(Puntos.instance.listaPuntos[index].libro3D != null && MyBundleManager.instance.loadedBundles[Puntos.instance.listaPuntos[index].bundleID].isDownloaded)
		{
			LoadBook();
			InformationManager.instance.SetHelpButton(false);
		}
		else
		{
			InformationManager.instance.Set3DBook(-1);
			PrepareLockedBook();
			ResizePlugin.instance.SetSize(20);
			InformationManager.instance.SetHelpButton(true);
		}
	}
	
	public void Previous()
	{
		index--;
		
		if(index < 0)
		{
			index = Puntos.instance.listaPuntos.Length - 1;
		}
		
		CheckAndSet();
	}
	
	public void RecalcularBotones()
	{
		// With no selected book there is no model to take anchor positions from.
		if(index == -1) return;
		
		Vector3 cameraPos;
		Vector3 realPos;
		
		//Botones libro
		cameraPos = camera3D.camera.WorldToScreenPoint(Puntos.instance.listaPuntos[index].libro3D.GetComponent<bookProperties>().position_botonAnterior.transform.position);
		// Anchor positions go from the 3D camera's screen space into the 2D UI camera's world
		// space, with z set to 0 for the UI plane.
		realPos = Edificios3D.instance.cam2D.camera.ScreenToWorldPoint(cameraPos);
		botonAnterior.transform.position = new Vector3(realPos.x, realPos.y, 0);
		
		cameraPos = camera3D.camera.WorldToScreenPoint(Puntos.instance.listaPuntos[index].libro3D.GetComponent<bookProperties>().position_botonSiguiente.transform.position);
		realPos = Edificios3D.instance.cam2D.camera.ScreenToWorldPoint(cameraPos);
		botonSiguiente.transform.position = new Vector3(realPos.x, realPos.y, 0);
	}
	
	public void RecalcularBotonesAR()
	{
		Vector3 cameraPos;
		Vector3 realPos;
		
		//Botones libro
		cameraPos = cameraAR.WorldToScreenPoint(Puntos.instance.listaPuntos[index].libro3D.GetComponent<bookProperties>().position_botonAnterior.transform.position);
		realPos = Edificios3D.instance.cam2D.camera.ScreenToWorldPoint(cameraPos);
		botonAnterior.transform.position = new Vector3(realPos.x, realPos.y, 0);
		
		cameraPos = cameraAR.WorldToScreenPoint(Puntos.instance.listaPuntos[index].libro3D.GetComponent<bookProperties>().position_botonSiguiente.transform.position);
		realPos = Edificios3D.instance.cam2D.camera.ScreenToWorldPoint(cameraPos);
		botonSiguiente.transform.position = new Vector3(realPos.x, realPos.y, 0);
	}
	
	public void PrepareLockedBook()
	{
		NGUITools.SetActive(libro3DLocked, true);
	
		libro3DLocked.transform.GetChild(0).animation.Play("open_ayuntamiento");
		// Jumping to normalized time 1 makes the locked book appear already open, without the
		// animation.
		libro3DLocked.transform.GetChild(0).animation["open_ayuntamiento"].normalizedTime = 1.0f;
	}
	
	public void SetCurrentBookID(int id)
	{
		index = id;
	}
	
	public void ShowButtons(bool i, bool d)
	{
		NGUITools.SetActive(botonAnterior, i);
		NGUITools.SetActive(botonSiguiente, d);
		
		// Buttons are repositioned only when at least one of them is visible.
		if(i == true || d == true)
		{
			RecalcularBotones();
		}
	}
}
