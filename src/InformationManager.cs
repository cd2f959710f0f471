/*
 * Controls the information panel and the 3D book shown for a map point, in camera tracking mode
 * and in the gallery menu. Tracking results and gallery calls go through SetText, which stores
 * title and text keys and button states. RefreshText then localizes the keys, and
 * RecalculateGeometry applies the button states 0.05 s later. Page turning is driven by coroutines
 * that change Libros3D.instance.currentPage, play the page clip and then set the page text. Update
 * and ZoomImage handle pinch zoom on the photo viewer, and Set3D and Set3DBook keep at most one
 * building and one book active at a time.
 */
using System.Collections;
using UnityEngine;

public class InformationManager : MonoBehaviour
{	
	public GameObject contentInformationPanel;
	
	public static InformationManager instance;
	
	public UILabel labelTexto;
	public UILabel labelTitle;
	public UILabel labelCounter;
	public GameObject botonNext;
	public GameObject botonPrevious;	
	public UITextList textList;
	
	public GameObject draggablePicture;
	
	public Texture2D texture;
	
	public UITexture uiTexture;
	
	[HideInInspector]
	public UIDragObject drago;
	
	[HideInInspector]
	public int idEdificioActual = -1;
	[HideInInspector]
	public int idLibroActual = -1;
	
	public GameObject infoWindow;
	public GameObject estoyAquiButton;
	public GameObject fotosButton;
	
	public GameObject messageWindow;
	public GameObject messageImagesWindow;
	
	public GameObject helpButton;
	
	public GameObject cameraInformation;
	
	public UILabel arInformationLabel;
	
	public float pageDuration;
	public float openBookDuration;
	public float pageVelocity;
	
	public GameObject imagenMapa;
	private float offsetMarkerImage = 0.1f;
	
	public GameObject opacitypanel_3DLocked;
	
	public AudioClip turnPageSound;
	
	public Texture lockedTexture;
	
	public int minScalePhoto;
	public int maxScalePhoto;
	
	public Camera camara2D;
	private bool updateBounds = false;
	
	private int f_width;
	private int f_height;
	/// <summary>
	/// Scale factor that turns a change in pinch distance (in viewport units) into a change in
	/// pixel size; see ZoomImage.
	/// </summary>
	private float velZoom = 1400;
	/// <summary>
	/// Point index shared with Libros3D, which reads it in Show and writes it back in Hide, so the
	/// gallery reopens at the last book.
	/// </summary>
	public int galleryIndex = 0;
	public string lastTitleKey;
	public string lastTextKey;
	/// <summary>
	/// These flags hold the visibility that RecalculateGeometry applies after the delay set up by
	/// SetText.
	/// </summary>
	private bool labelCounterState;
	private bool nextBstate;
	private bool previousBstate;
	
	private bool fotosBState;
	
	public UIPanel contentPanel;
	
	private void Awake()
	{
		// Other classes reach this component only through this static field, so Awake must run
		// before any of them call it.
		instance = this;
			
		drago = draggablePicture.GetComponent<UIDragObject>();
	}
	
	void Update()
	{
		
		//Zoom imagenes
		if(MenusManager.instance.currentSubMenuSelection == MenusManager.subMenuSelections.fotografias)
		{
			if(Input.touchCount > 1)
			{				
				ZoomImage();				
				// Dragging is turned off once at the start of a pinch so that two fingers resize
				// the picture without also moving it.
				if(!updateBounds)
				{
					drago.enabled = false;
					updateBounds = true;	
				}
			}
			else if(updateBounds)
			{										
				drago.enabled = true;
				// When the pinch ends, dragging is turned back on and its bounds are recomputed
				// for the new picture size.
				drago.UpdateBounds();
				updateBounds = false;	
			}
			
			if(Input.touchCount == 0)
			{
				drago.enabled = true;
			}
		}
	}
	
	public void Show()
	{
		NGUITools.SetActive(contentInformationPanel, true);
		NGUITools.SetActive(labelTitle.gameObject, true);
	}
	
	public void Hide()
	{
		NGUITools.SetActive(contentInformationPanel, false);
		NGUITools.SetActive(labelTitle.gameObject, false);
	}
	
	public void ShowDraggableImage()
	{
		NGUITools.SetActive(draggablePicture, true);
	}
	
	public void HideDraggableImage()
	{
		NGUITools.SetActive(draggablePicture, false);
	}
	
	public void ShowARInformation()
	{
		NGUITools.SetActive(cameraInformation, true);
	}
	
	public void HideARInformation()
	{
		NGUITools.SetActive(cameraInformation, false);
	}
	
	public void SetTrackingStatus(bool status)
	{
		CameraManager.instance.trackingObject = status;
	}
	
	/// <summary>
	/// Handles a recognized AR target: type 1 opens or restores that point's book, and any other
	/// type shows the point's localized title and text with no counter.
	/// </summary>
	public void SetTrackedInfo(TrackData td)
	{
		int i = td.id3D;
		int type = td.tipo3D;
		
		SetTextInArInformationLabel("Has encontrado una imagen!");
			
		if(type == 1)
		{	
			//comprobamos que no sean iguales
			if(Libros3D.instance.index != i)
			{
				CameraManager.instance.isBook = true;
				Libros3D.instance.SetCurrentBookID(i);
				
				Libros3D.instance.LoadBook();
				//Abrir script de animacion aqui
				StopCoroutine("StartBook");
				StartCoroutine("StartBook", Puntos.instance.listaPuntos[i].libro3D.transform.GetChild(0).animation);	
				
				Show();
				
				instance.SetText(Puntos.instance.listaPuntos[i].titleKey, "", false, (i 	+ 1), Puntos.instance.listaPuntos.Length);
				instance.SetHelpButton(false);
			}
			else
			{
				// The same book was tracked again, so the page is kept and only the arrows are
				// restored. Example with 3 pages: currentPage 0 gives only the right arrow, 3
				// gives only the left, and 2 gives both.
				int currentPage = Libros3D.instance.currentPage;
				int maxPages = Puntos.instance.listaPuntos[Libros3D.instance.index].paginas.Length;
				bool left = false;
				bool right = false;
				
				if(currentPage > 0)
				{
					left = true;
				}
				
				if(currentPage < maxPages)
				{
					right = true;
				}
				
				//Ponemos los botones como si acabara de empezar el libro
				Libros3D.instance.ShowButtons(left, right);
				
				Show();
				
				// Page text is set only past the cover; on page 0 the panel keeps its current
				// text.
				if(currentPage > 0)
				{
					instance.SetText(Puntos.instance.listaPuntos[i].titleKey, Puntos.instance.listaPuntos[i].paginas[currentPage-1].textKey, false, (i + 1), Puntos.instance.listaPuntos.Length);
				}
			}
		}
		else
		{
			instance.SetHelpButton(false);
			Libros3D.instance.SetCurrentBookID(-1);
			CameraManager.instance.isBook = false;
			
			Show();
			
			ResizePlugin.instance.SetSize(450);
			SetText(Localization.Get(Puntos.instance.listaPuntos[i].titleKey), Localization.Get(Puntos.instance.listaPuntos[i].textKey), false, 0, 0);
		}
	}
	
	public void HideNavigationButtons()
	{
		NGUITools.SetActive(botonNext, false);
		NGUITools.SetActive(botonPrevious, false);
	}
	
	public void SetTextInArInformationLabel(string txt)
	{
		arInformationLabel.text = txt;
	}
	
	public void Click_HideInfoWindow()
	{
		NGUITools.SetActive(infoWindow, false);
	}
	
	public void Click_ShowInfoWindow()
	{
		NGUITools.SetActive(infoWindow, true);
	}
	
	/// <summary>
	/// The single flag controls both arrows and the counter; the counter text is written only when
	/// the flag is true.
	/// </summary>
	public void SetText(string titleKey, string textKey, bool hayLista, int index, int maxIndex)
	{
		lastTitleKey = titleKey;
		lastTextKey = textKey;
		nextBstate = hayLista;
		previousBstate = hayLista;
		labelCounterState = hayLista;
		
		if(hayLista)
		{
			labelCounter.text = index.ToString() + "/" + maxIndex.ToString(); 
		}
		
		// Everything is hidden at once and shown again by RecalculateGeometry 0.05 s later, so
		// NGUI rebuilds the widgets after the new text has been laid out.
		NGUITools.SetActive(labelCounter.gameObject, false);
		NGUITools.SetActive(botonNext, false);
		NGUITools.SetActive(botonPrevious, false);
		
		Invoke("RecalculateGeometry", 0.05f);
		
		RefreshText();
	}
	//Control de los botones next and prev
	public void SetText(string titleKey, string textKey, bool previousButton, bool nextButton, int index, int maxIndex)
	{
		lastTitleKey = titleKey;
		lastTextKey = textKey;
		nextBstate = nextButton;
		previousBstate = previousButton;
		labelCounterState = true;
		
		NGUITools.SetActive(labelCounter.gameObject, false);
		NGUITools.SetActive(botonNext, false);
		NGUITools.SetActive(botonPrevious, false);
		
		Invoke("RecalculateGeometry", 0.05f);
		
		RefreshText();
		
		labelCounter.text = index.ToString() + "/" + maxIndex.ToString(); 
	}
	
	/// <summary>
	/// Runs through Invoke from SetText. It applies the stored flags and forces the sprites and the
	/// label to rebuild their geometry.
	/// </summary>
	public void RecalculateGeometry()
	{
		NGUITools.SetActive(botonNext, nextBstate);
		NGUITools.SetActive(botonPrevious, previousBstate);
		NGUITools.SetActive(labelCounter.gameObject, labelCounterState);
		NGUITools.SetActive(fotosButton, fotosBState);
		
		botonNext.GetComponent<UISprite>().UpdateGeometry(0);
		botonPrevious.GetComponent<UISprite>().UpdateGeometry(0);
		labelCounter.GetComponent<UILabel>().UpdateGeometry(0);
	}
	
	/// <summary>
	/// The keys are localized here rather than in SetText, so calling this again redraws the
	/// current text in the active language. The title is upper-cased inside an NGUI colour tag.
	/// </summary>
	public void RefreshText()
	{
		textList.Clear();
		textList.Add(Localization.Get(lastTextKey));
		labelTitle.text = ("[0099CC]" + Localization.Get(lastTitleKey) + "[-]").ToUpper();
	}
	
	/// <summary>
	/// Shows the texture at its native size, placed offsetMarkerImage world units to the right of
	/// the current point's marker.
	/// </summary>
	public void SetMapImage(Texture tex)
	{
		NGUITools.SetActive(imagenMapa.gameObject, true);
		imagenMapa.GetComponent<UITexture>().mainTexture = tex;
		imagenMapa.GetComponent<UITexture>().SetDimensions(tex.width, tex.height);
		imagenMapa.transform.position = Puntos.instance.listaPuntos[Puntos.instance.index].mark.transform.position + Vector3.right * offsetMarkerImage;
	}
	
	public void SetMapOficinaImage(Texture tex)
	{
		NGUITools.SetActive(imagenMapa.gameObject, true);
		imagenMapa.GetComponent<UITexture>().mainTexture = tex;
		imagenMapa.GetComponent<UITexture>().SetDimensions(tex.width, tex.height);
		imagenMapa.transform.position = OficinaTurismo.instance.mark.transform.position + Vector3.right * offsetMarkerImage;
	}
	
	public void SetMapImage(bool activate)
	{
		NGUITools.SetActive(imagenMapa.gameObject, activate);
	}
	
	/// <summary>
	/// Hides the previous building before showing the new one; an id of -1 hides the current one
	/// and clears idEdificioActual.
	/// </summary>
	public void Set3D(int id)
	{
		//Escondemos el antiguo si lo hay
		if(idEdificioActual != -1)
		{
			ShowBuilding(Puntos.instance.listaPuntos[idEdificioActual], false);
		}
		
		//Escondemos y ponemos los nuevos
		if(id != -1)
		{
			ShowBuilding(Puntos.instance.listaPuntos[id], true);
			
			idEdificioActual = id;
		}
		else
		{		
			if(idEdificioActual != -1)
			{
				ShowBuilding(Puntos.instance.listaPuntos[idEdificioActual], false);
			}
			
			idEdificioActual = -1;
		}
	}
	
	/// <summary>
	/// Works like Set3D for books. Clearing with -1 also stops the manual opening coroutine and
	/// hides the page arrows.
	/// </summary>
	public void Set3DBook(int id)
	{		
		//Escondemos el antiguo si lo hay
		if(idLibroActual != -1)
		{
			ShowBook(Puntos.instance.listaPuntos[idLibroActual], false);
		}
		
		//Escondemos y ponemos los nuevos
		if(id != -1)
		{
			ShowBook(Puntos.instance.listaPuntos[id], true);
			
			idLibroActual = id;
		}
		else
		{		
			if(idLibroActual != -1)
			{
				ShowBook(Puntos.instance.listaPuntos[idLibroActual], false);
			}
			
			idLibroActual = -1;
		
			StopCoroutine("StartBookManual");
			Libros3D.instance.ShowButtons(false, false);
		}
	}
	
	public void ShowBuilding(Punto p, bool show)
	{
		p.edificio3D.SetActive(show);
	}
	
	/// <summary>
	/// With load false nothing is assigned. Otherwise the sheet and the cover use the same cover
	/// texture by name, and each page gets its own texture.
	/// </summary>
	public void LoadBookTextures(Punto punto, bool load)
	{
		if(load)
		{
			//Set texture
			punto.hoja.renderer.material.mainTexture = MyBundleManager.instance.GetTextureByName(punto.portadaTextureName);
		
			//portada del libro trasera
			Texture tex = MyBundleManager.instance.GetTextureByName(punto.portadaTextureName);
			
			punto.portadaLibro.renderer.material.mainTexture = tex;
			
			//Set texture de las paginas
			foreach(Pagina p in punto.paginas)
			{
				p.skMesh.renderer.material.mainTexture  = MyBundleManager.instance.GetTextureByName(p.textureName);
			}
		}
	}
	
	/// <summary>
	/// Any running opening coroutine is stopped before the book is hidden or started again, so only
	/// one opening runs at a time.
	/// </summary>
	public void ShowBook(Punto p, bool show)
	{	
		if(!show)
		{
			Libros3D.instance.ShowButtons(false, false);
		}
		
		p.libro3D.SetActive(show);
		
		StopCoroutine("StartBookManual");
		if(show)
		{
			StartCoroutine("StartBookManual", p.libro3D.transform.GetChild(0).animation);
		}
	}
	
	/// <summary>
	/// Only the book objects are deactivated here; building objects and the id fields are left as
	/// they are.
	/// </summary>
	public void HideAll3D()
	{
		foreach (Punto p in Puntos.instance.listaPuntos)
		{
			p.libro3D.SetActive(false);
		}
	}
	
	/// <summary>
	/// Resizes the photo by the change in distance between two moving touches, and only when both
	/// touches hit a collider tagged imagen.
	/// </summary>
	public void ZoomImage()
	{
		
		Vector2 mousePos;
		mousePos = (Vector2)Input.mousePosition;
		
        Ray ray = camara2D.ScreenPointToRay(new Vector3(mousePos.x, mousePos.y));
        RaycastHit hit;
		 
        Touch touchZero = Input.touches[0];
        Touch touchOne = Input.touches[1];
			
        // Returns when neither touch has moved, so a still two-finger hold does not change the
        // size.
        if(touchZero.phase != TouchPhase.Moved && touchOne.phase != TouchPhase.Moved)
			return;
		
		//Check touch0
		ray = camara2D.ScreenPointToRay(touchZero.position);
		bool touch0Zoom = false;
		bool touch1Zoom = false;
		if (Physics.Raycast(ray, out hit, 500))
        {
            if(hit.collider.tag == "imagen")
			{
				touch0Zoom = true;
			}
        }
		
		//Check touch1
		ray = camara2D.ScreenPointToRay(touchOne.position);
		if (Physics.Raycast(ray, out hit, 500))
        {
            if(hit.collider.tag == "imagen")
			{
				touch1Zoom = true;
			}
        }
		
		//If any of the touch has NOT collided with the image dont zoom
		if(!(touch0Zoom && touch1Zoom)) return;
		
        Vector2 touchZeroPrevPos = Edificios3D.instance.cam2D.ScreenToViewportPoint( touchZero.position - touchZero.deltaPosition);
        Vector2 touchOnePrevPos = Edificios3D.instance.cam2D.ScreenToViewportPoint(touchOne.position - touchOne.deltaPosition);
        Vector2 touchZeroCurrPos = Edificios3D.instance.cam2D.ScreenToViewportPoint(touchZero.position);
        Vector2 touchOneCurrPos = Edificios3D.instance.cam2D.ScreenToViewportPoint(touchOne.position);
        float prevMagnitude = Vector2.Distance(touchZeroPrevPos, touchOnePrevPos);
        float currentMagnitude = Vector2.Distance(touchZeroCurrPos, touchOneCurrPos);
        // The result is positive when the fingers spread and negative when they pinch in.
        float difference = Mathf.Abs(currentMagnitude - prevMagnitude);
        if (prevMagnitude > currentMagnitude)
        {
            difference = -difference;    
        }
        else
        {
            difference = Mathf.Abs(difference);
        }
		
		//Apply zoom en width and height
		Texture tex = MyBundleManager.instance.GetTextureByName(Fotografias.instance.currentImage);
		
		// Example: a change of 0.01 viewport units with velZoom 1400 on a 600 px wide texture adds
		// 0.01*1400*600/300 = 28 px to the width.
		int widthIncremento = Mathf.RoundToInt(difference * velZoom * tex.width / 300.0f);
		int heigthIncremento = Mathf.RoundToInt(difference * velZoom *tex.height / 300.0f);
		
		int width = tex.width;
		int height = tex.height;
		int limiteMin = 70;
		int limiteMax = 220;
		
		uiTexture.width += widthIncremento ;
		uiTexture.height += heigthIncremento ;
		
		// Size stays between 70% and 220% of the texture's own size; for 600 px that is 420 to
		// 1320 px, using integer division.
		uiTexture.width = Mathf.Clamp(uiTexture.width, width * limiteMin / 100, width * limiteMax / 100);
		uiTexture.height = Mathf.Clamp(uiTexture.height, height * limiteMin / 100, height * limiteMax / 100);
	}
	
	public void SetEstoyAquiButton(bool s)
	{
		NGUITools.SetActive(estoyAquiButton, s);
	}
	
	/// <summary>
	/// A true value is only stored and takes effect at the next RecalculateGeometry; a false value
	/// also hides the button at once.
	/// </summary>
	public void SetFotosButton(bool s)
	{
		fotosBState = s;
		
		if(!s)
		{
			NGUITools.SetActive(fotosButton, false);
		}
	}
	
	/// <summary>
	/// Opens the gallery at the first photo of the current point.
	/// </summary>
	public void VerFotosDe()
	{
		int id = Puntos.instance.index;
		Fotografias.instance.SetCurrentImageIndexes(id, 0);
		
		MenusManager.instance.ChangeMenuOption(MenusManager.menuSelections.gallery);
		
		MenusManager.instance.ChangeSubMenuOption(MenusManager.subMenuSelections.fotografias);		
	}
	
	public void EstoyAqui()
	{	
		int id = Puntos.instance.index;
		// Stores longitude as x and latitude as y before asking the map to localize.
		MapManager.instance.lastData = new Vector2(Puntos.instance.listaPuntos[id].longitude, Puntos.instance.listaPuntos[id].latitude);
		
		MapManager.instance.UseInfoToLocalize();
	}
	
	/// <summary>
	/// StartCoroutine runs NextPage up to its first yield, so currentPage has already gone up when
	/// VerificarBotonesLibro reads it.
	/// </summary>
	public void Click_NextButton()
	{
		Animation anim = Puntos.instance.listaPuntos[Libros3D.instance.index].libro3D.transform.GetChild(0).GetComponent<Animation>();
		StartCoroutine("NextPage",anim);
		
		VerificarBotonesLibro(1);
	}
	
	public void Click_PreviousButton()
	{
		Animation anim = Puntos.instance.listaPuntos[Libros3D.instance.index].libro3D.transform.GetChild(0).GetComponent<Animation>();
		StartCoroutine("PreviousPage",anim);
		
		VerificarBotonesLibro(-1);
	}
	
	/// <summary>
	/// Decides which arrows to show from currentPage plus the step p. Example with 3 pages: going
	/// back from page 1 leaves currentPage 0, and 0 + (-1) is below 0, so the left arrow is hidden
	/// and the size is set to 20.
	/// </summary>
	public void VerificarBotonesLibro(int p)
	{
	
		bool left = false;
		bool right = false;
		if(Libros3D.instance.currentPage > 1)
		{
		ResizePlugin.instance.SetSize(250);
		}
		print("pag:"+Libros3D.instance.currentPage);
		
		//Comprobamos los datos con el numero de paginas, suponemos que clip existe
		//Comprobacion de clip hecha cuando se cargan los datos del XML
		if(Libros3D.instance.currentPage + p < Puntos.instance.listaPuntos[Libros3D.instance.index].paginas.Length + 1)
		{
			right = true;
		}
	
		if(Libros3D.instance.currentPage + p >= 0)
		{
			left = true;
		}
		if(!left)
		{
		ResizePlugin.instance.SetSize(20);
		}
		//mostramos y ocultamos los botones
		Libros3D.instance.ShowButtons(left, right);
	}
	
	/// <summary>
	/// Page numbers count from 1, so page N plays the clip of paginas[N-1]. Nothing happens on the
	/// last page except the sound.
	/// </summary>
	public IEnumerator NextPage(Animation anim)
	{
		//play sound
		Camera.main.audio.PlayOneShot(turnPageSound);
		
		if(Libros3D.instance.currentPage < Puntos.instance.listaPuntos[Libros3D.instance.index].paginas.Length)
		{
			Libros3D.instance.currentPage++;
			
			string clipName = Puntos.instance.listaPuntos[Libros3D.instance.index].paginas[Libros3D.instance.currentPage - 1].clip.name;
			
			anim[clipName].speed = pageVelocity;
			anim[clipName].normalizedTime = 0;
			
			anim.Stop();
			anim.Play(clipName);
			
			// The wait is divided by the clip speed; a 1 s clip at pageVelocity 2 waits 0.5 s
			// before the text changes.
			yield return new WaitForSeconds(anim[clipName].length / pageVelocity);
			
			SetPageText();
			if(Libros3D.instance.currentPage==1)
			{
			ResizePlugin.instance.SetSize(250);
			}
		}
	}
	
	/// <summary>
	/// In camera mode the text has no arrows or counter, because those belong to the gallery view.
	/// </summary>
	public void SetPageText()
	{
		bool inCamera = MenusManager.instance.currentMenuSelection == MenusManager.menuSelections.camera ? true : false;
		
		if(Libros3D.instance.currentPage > 0)
		{
			if(inCamera)
			{
				SetText(Puntos.instance.listaPuntos[Libros3D.instance.index].titleKey, Puntos.instance.listaPuntos[Libros3D.instance.index].paginas[Libros3D.instance.currentPage-1].textKey, false, 0, 0);
			}
			else
			{
				SetText(Puntos.instance.listaPuntos[Libros3D.instance.index].titleKey, Puntos.instance.listaPuntos[Libros3D.instance.index].paginas[Libros3D.instance.currentPage-1].textKey, true, true, (Libros3D.instance.index + 1), Puntos.instance.listaPuntos.Length);
			}
		}
	}
	
	/// <summary>
	/// currentPage is lowered first, so paginas[currentPage] is the page being turned back. Its
	/// clip plays at negative speed from the end.
	/// </summary>
	public IEnumerator PreviousPage(Animation anim)
	{		
		if(Libros3D.instance.currentPage > 0)
		{
			//play sound
			Camera.main.audio.PlayOneShot(turnPageSound);
			
			Libros3D.instance.currentPage --;
			
			string clipName = Puntos.instance.listaPuntos[Libros3D.instance.index].paginas[Libros3D.instance.currentPage].clip.name;
			
			anim.Stop();
			anim[clipName].speed = -pageVelocity;
			anim.Play(clipName);
			
			anim[clipName].normalizedTime = 1.0f;
			
			yield return new WaitForSeconds(anim[clipName].length / pageVelocity);
			
			SetPageText();
		}
	}
	
	/// <summary>
	/// Opening used for tracked books. The blank page covers the book while the opening clip plays,
	/// and only the next arrow is shown afterwards because the book starts at page 0.
	/// </summary>
	public IEnumerator StartBook(Animation anim)
	{
		ResizePlugin.instance.SetSize(20);
		bool inCamera = MenusManager.instance.currentMenuSelection == MenusManager.menuSelections.camera ? true : false;
		string name = Puntos.instance.listaPuntos[Libros3D.instance.index].openBookAnim.name;
		
		NGUITools.SetActive(anim.gameObject.transform.parent.GetComponent<bookProperties>().paginaVacia, true);
		anim.Play(name);
		
		Libros3D.instance.currentPage = 0;

		yield return new WaitForSeconds(anim[name].length);
		
		Show();
		
		NGUITools.SetActive(anim.gameObject.transform.parent.GetComponent<bookProperties>().paginaVacia, false);
		
		Libros3D.instance.ShowButtons(false, true);
	}
	
	/// <summary>
	/// Same as StartBook, but it first stops and rewinds the animation and hides the arrows, so a
	/// book shown again replays its opening from the start.
	/// </summary>
	public IEnumerator StartBookManual(Animation anim)
	{
	ResizePlugin.instance.SetSize(20);
		Libros3D.instance.currentPage = 0;

		Libros3D.instance.ShowButtons(false, false);
		
		NGUITools.SetActive(anim.gameObject.transform.parent.GetComponent<bookProperties>().paginaVacia, true);

		string name = Puntos.instance.listaPuntos[Libros3D.instance.index].openBookAnim.name;
		
		anim.Stop();
		anim[name].normalizedTime = 0;
		anim.Play(name);
		
		
		yield return new WaitForSeconds(Puntos.instance.listaPuntos[Libros3D.instance.index].openBookAnim.length);
		
		Show();
		
		Libros3D.instance.ShowButtons(false, true);
		
		
		NGUITools.SetActive(anim.gameObject.transform.parent.GetComponent<bookProperties>().paginaVacia, false);
	}
	
	/// <summary>
	/// Resets the viewer to the texture's native size, which ZoomImage then scales within its
	/// limits.
	/// </summary>
	public void SetImage(Texture tex)
	{
		f_width = tex.width;
		f_height = tex.height;
		
		uiTexture.width = f_width;
		uiTexture.height = f_height;
		
		uiTexture.mainTexture = tex;
	}
	
	/// <summary>
	/// Picks the photo help window in the photo submenu and the general one elsewhere.
	/// </summary>
	public void ShowHelpWindow()
	{
		if(MenusManager.instance.currentSubMenuSelection == MenusManager.subMenuSelections.fotografias)
		{
			NGUITools.SetActive(messageImagesWindow, true);
		}
		else
		{
			NGUITools.SetActive(messageWindow, true);
		}
	}
	
	public void HideHelpWindow()
	{
		NGUITools.SetActive(messageWindow, false);
	}
	
	public void HideHelpImagesWindow()
	{
		NGUITools.SetActive(messageImagesWindow, false);
	}
	
	public void SetHelpButton(bool s)
	{
		NGUITools.SetActive(helpButton, s);
	}
}
