// The example's scenes, built in code as Unity's scene files would hold them: objects, components and
// every field the scripts read. The content (points, bundles, pages, videos) is made up and small.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scenes in code: Register maps scene names to builders in Engine.scenes, and the
/// builders use Obj, Label, Sprite and Button to make objects and then fill the fields that the
/// managers read.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The environment variable replaces the default; BuildMain copies this value into
	/// MyBundleManager.URL.
	/// </summary>
	public static string bundleUrl = Environment.GetEnvironmentVariable("BUNDLE_URL") ?? "http://127.0.0.1:8000/";
	/// <summary>World units of one UI pixel, as NGUI's root scales a 480 pixel high screen.</summary>
	public const float pixel = 2f / 480;
	/// <summary>
	/// The Map root and MapCamera start from this x, 100 world units to the side of the UI at the
	/// origin.
	/// </summary>
	public const float mapX = 100;

	/// <summary>
	/// Must run before Commands.Load, as Program does it; the Logo scene is a single object
	/// carrying LogoScript.
	/// </summary>
	public static void Register() {
		Engine.scenes["Logo"] = () => new GameObject("Logo").AddComponent<LogoScript>();
		Engine.scenes["MainScene"] = BuildMain;
		Engine.scenes["Inventory"] = InventoryScene.Build;
	}

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are relative to the parent; an
	/// inactive object also hides all its children through activeInHierarchy.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent, bool active = true, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	public static UILabel Label(string name, GameObject parent, string text, bool active = true) {
		UILabel l = Obj(name, parent, active).AddComponent<UILabel>();
		l.text = text;
		return l;
	}

	public static UISprite Sprite(string name, GameObject parent, string sprite, bool active = true) {
		UISprite s = Obj(name, parent, active).AddComponent<UISprite>();
		s.spriteName = sprite;
		return s;
	}

	/// <summary>A tappable sprite with a collider whose UIButtonMessage calls the function on the target.</summary>
	public static GameObject Button(string name, GameObject parent, Component target, string function, bool active = true, float x = 0, float y = 0) {
		// The sprite takes the button's own name, which Describe treats as nothing to report; the
		// collider is 100 × 60 UI pixels.
		GameObject go = Obj(name, parent, active, x, y);
		go.AddComponent<UISprite>().spriteName = name;
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = new Vector3(100, 60, 1);
		UIButtonMessage m = go.AddComponent<UIButtonMessage>();
		// The target must not be null, since its gameObject is read here.
		m.target = target.gameObject;
		m.functionName = function;
		return go;
	}

	/// <summary>A menu bar button: its colour is on its child "Sprite".</summary>
	static GameObject MenuButton(string name, GameObject parent, Component target, string function) {
		GameObject go = Button(name, parent, target, function);
		// The child is named "Sprite", which Describe skips unless it shows more than its sprite.
		Sprite("Sprite", go, "fondo_boton");
		return go;
	}

	/// <summary>A hidden window with its text and a button.</summary>
	static GameObject Window(string name, GameObject parent, string text, string button, Component target, string function) {
		// Starts inactive; its label is named after the window plus "Text", and its button sends
		// the function to the target.
		GameObject go = Obj(name, parent, false);
		Label(name + "Text", go, text);
		Button(button, go, target, function);
		return go;
	}

	static Animation Anim(GameObject go, params AnimationClip[] clips) {
		Animation a = go.AddComponent<Animation>();
		// Each clip is registered under its own name, so it can be played by that name.
		foreach (AnimationClip c in clips) a.AddClip(c, c.name);
		return a;
	}

	static AnimationClip Clip(string name, float length, WrapMode mode = WrapMode.Once) {
		return new AnimationClip { name = name, length = length, wrapMode = mode };
	}

	static Texture2D Art(string name, int w, int h) {
		// Only a name and a size, which is enough for Describe to print "texture name w x h".
		return new Texture2D { name = name, width = w, height = h };
	}

	static T Manager<T>(string name) where T : MonoBehaviour, new() {
		// One object per manager under the given name, so the three GalleryManagers below are told
		// apart only by their names.
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// Cameras and managers come first, because the UI buttons built later target those managers.
	/// </summary>
	static void BuildMain() {
		GameObject mainCamera = Obj("Main Camera", null);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		AudioSource music = mainCamera.AddComponent<AudioSource>();
		music.clip = new AudioClip { name = "musica" };
		Camera cam2D = Obj("Camera2D", null, true, 0, 0, -10).AddComponent<Camera>();
		cam2D.gameObject.AddComponent<UICamera>();
		// Starts over the middle of the map: 1600 × 2/480 ≈ 6.67 and 1200 × 2/480 = 5 world units,
		// which is the map texture's centre at local (1600, 1200) scaled by pixel.
		Camera mapCamera = Obj("MapCamera", null, false, mapX + 1600 * pixel, 1200 * pixel, -10).AddComponent<Camera>();
		mapCamera.gameObject.AddComponent<UICamera>();
		UIDraggableCamera draggable = mapCamera.gameObject.AddComponent<UIDraggableCamera>();
		// Camera3D at z = 180 and ARCamera at z = 280 both start inactive; the orbit anchors below
		// sit at z = 200 and 300, which is 20 units further, the same as orbit.distance.
		GameObject camera3D = Obj("Camera3D", null, false, 0, 0, 180);
		camera3D.AddComponent<Camera>().orthographicSize = 5;
		GameObject arCamera = Obj("ARCamera", null, false, 0, 0, 280);
		arCamera.AddComponent<Camera>().orthographicSize = 5;

		MenusManager menus = Manager<MenusManager>("MenusManager");
		InformationManager info = Manager<InformationManager>("InformationManager");
		OptionsManager options = Manager<OptionsManager>("OptionsManager");
		MapManager map = Manager<MapManager>("MapManager");
		Puntos puntos = Manager<Puntos>("Puntos");
		OficinaTurismo oficina = Manager<OficinaTurismo>("OficinaTurismo");
		ComoLlegar comoLlegar = Manager<ComoLlegar>("ComoLlegar");
		Historia historia = Manager<Historia>("Historia");
		Fotografias fotos = Manager<Fotografias>("Fotografias");
		Videos videos = Manager<Videos>("Videos");
		Edificios3D edificios = Manager<Edificios3D>("Edificios3D");
		Libros3D libros = Manager<Libros3D>("Libros3D");
		CameraManager cameraManager = Manager<CameraManager>("CameraManager");
		MyBundleManager bundles = Manager<MyBundleManager>("MyBundleManager");
		DownloadsHUDManager downloads = Manager<DownloadsHUDManager>("DownloadsHUDManager");
		DebugManager debug = Manager<DebugManager>("DebugManager");
		ResizePlugin resize = Manager<ResizePlugin>("ResizePlugin");
		GalleryManager credits = Manager<GalleryManager>("CreditsManager");
		GalleryManager language = Manager<GalleryManager>("LanguageManager");
		GalleryManager gallery = Manager<GalleryManager>("GalleryManager");
		CameraOrbit orbit = camera3D.AddComponent<CameraOrbit>();

		GameObject ui = Obj("UI Root", null);
		// Scaling the root by pixel lets children be placed in UI pixels: the menu bar's y of -220
		// is about -0.92 world units.
		ui.transform.localScale = new Vector3(pixel, pixel, pixel);
		menus.generalBackGround = Sprite("GeneralBackground", ui, "fondo_general").gameObject;

		// Menu bar, in the order of MenusManager.menuSelections, and the submenus in subMenuSelections' order.
		GameObject bar = Obj("MenuBar", ui, true, 0, -220);
		// Index i is cast to menuSelections, so the names, the managers and the enum must keep the
		// same order.
		string[] menuNames = { "CreditsButton", "LanguageButton", "MapButton", "GalleryButton", "CameraButton" };
		MonoBehaviour[] menuManagers = { credits, language, map, gallery, cameraManager };
		menus.menuOptions = new MenuOptions[5];
		for (int i = 0; i < 5; i++) {
			// Every menu button sends Click_MenuOption to MenusManager with itself as the
			// argument; its MenuOption carries which entry it is.
			GameObject b = MenuButton(menuNames[i], bar, menus, "Click_MenuOption");
			b.AddComponent<MenuOption>().option = (MenusManager.menuSelections)i;
			menus.menuOptions[i] = new MenuOptions { opcion = menuNames[i], manager = menuManagers[i], button = b };
		}
		credits.panel = Obj("CreditsPanel", ui, false);
		GameObject creditsLabel = Label("CreditsLabel", credits.panel, "Guía turística de la ciudad. Textos e imágenes de ejemplo.").gameObject;
		creditsLabel.AddComponent<UIAnchor>();
		creditsLabel.AddComponent<AutoAnchor>();
		language.panel = Obj("LanguagePanel", ui, false);
		GameObject languageButton = Button("LanguageChangeButton", language.panel, options, "ChangeLanguage");
		options.spriteIdioma = languageButton.GetComponent<UISprite>();
		options.labelIdioma = Label("LanguageLabel", language.panel, "Castellano");
		Button("MusicButton", language.panel, options, "SetMusic").GetComponent<UISprite>().spriteName = "hud_sonido_si";
		map.panel = Obj("MapPanel", ui, false);
		gallery.panel = Obj("GalleryPanel", ui, false);
		string[] subNames = { "HistoriaButton", "PuntosButton", "ComoLlegarButton", "FotografiasButton", "VideosButton", "Edificios3DButton", "Libros3DButton", "OficinaButton" };
		MonoBehaviour[] subManagers = { historia, puntos, comoLlegar, fotos, videos, edificios, libros, oficina };
		// The map-related submenus sit under MapPanel and the gallery ones under GalleryPanel, so
		// each shows only while its panel is active.
		GameObject[] subPanels = { map.panel, map.panel, map.panel, gallery.panel, gallery.panel, gallery.panel, gallery.panel, map.panel };
		menus.subMenuOptions = new SubMenuOptions[8];
		for (int i = 0; i < 8; i++) {
			// All eight send Click_SubMenuOption to MenusManager, and the index becomes the
			// subMenuSelections value, so the three arrays must stay in that order.
			GameObject b = MenuButton(subNames[i], subPanels[i], menus, "Click_SubMenuOption");
			b.AddComponent<SubMenuOption>().option = (MenusManager.subMenuSelections)i;
			menus.subMenuOptions[i] = new SubMenuOptions { opcion = subNames[i], manager = subManagers[i], button = b };
		}
		menus.selectedColor = new Color(1, 0.6f, 0);
		menus.normalColor = Color.white;
		menus.selectedSubMenuColor = new Color(0, 0.6f, 0.8f);
		menus.normalSubMenuColor = Color.white;
		menus.clickMenuOption = new AudioClip { name = "click_menu" };
		menus.click_button_sound = new AudioClip { name = "click_boton" };

		// Information panel.
		info.labelTitle = Label("Title", ui, "", false);
		// Label takes no position, so the title is moved 200 UI pixels up after it is made.
		info.labelTitle.transform.localPosition = new Vector3(0, 200, 0);
		GameObject panel = Obj("InfoPanel", ui, false);
		info.contentInformationPanel = panel;
		UISprite background = Sprite("InfoBackground", panel, "fondo_info");
		UILabel text = Label("InfoText", panel, "");
		info.textList = text.gameObject.AddComponent<UITextList>();
		info.textList.textLabel = text;
		// The collider makes the info text tappable; the UIButtonMessage, with its default OnClick
		// trigger, then sends OnLinkClick to Videos with the text object as the argument.
		text.gameObject.AddComponent<BoxCollider>().size = new Vector3(450, 300, 1);
		UIButtonMessage link = text.gameObject.AddComponent<UIButtonMessage>();
		link.target = videos.gameObject;
		link.functionName = "OnLinkClick";
		info.labelCounter = Label("Counter", panel, "", false);
		// Next and previous start hidden and go to MenusManager, not InformationManager.
		info.botonNext = Button("NextButton", panel, menus, "Click_Next", false);
		info.botonPrevious = Button("PreviousButton", panel, menus, "Click_Previous", false);
		resize.scrollBar = Sprite("ScrollBar", panel, "scroll").gameObject;
		resize.uidr = Sprite("ResizeHandle", panel, "resize").gameObject.AddComponent<UIDragResize>();
		// The resize handle acts on the panel background widget.
		resize.uidr.target = background;
		// Starts hidden like the other buttons in the panel that depend on the point shown.
		puntos.downloadPointButton = Button("DownloadPointButton", panel, puntos, "DownloadPointFromButton", false);
		puntos.downloadedSprite = Sprite("DownloadedSprite", panel, "descargado", false).gameObject;
		info.estoyAquiButton = Button("EstoyAquiButton", panel, info, "EstoyAqui", false);
		info.fotosButton = Button("FotosButton", panel, info, "VerFotosDe", false);
		info.helpButton = Button("HelpButton", ui, info, "ShowHelpWindow", false);
		Button("InfoWindowButton", ui, info, "Click_ShowInfoWindow");
		info.infoWindow = Window("InfoWindow", ui, "Información de la aplicación", "InfoWindowClose", info, "Click_HideInfoWindow");
		info.messageWindow = Window("HelpWindow", ui, "Descarga el contenido del punto para verlo completo", "HelpClose", info, "HideHelpWindow");
		info.messageImagesWindow = Window("HelpImagesWindow", ui, "Descarga el punto para ver todas sus fotos", "HelpImagesClose", info, "HideHelpImagesWindow");
		info.cameraInformation = Obj("ARInformation", ui, false);
		info.arInformationLabel = Label("ARLabel", info.cameraInformation, "");
		info.camara2D = cam2D;
		info.pageVelocity = 1;
		info.turnPageSound = new AudioClip { name = "pasar_pagina" };
		info.lockedTexture = Art("bloqueado", 256, 256);

		// Photos.
		GameObject picture = Obj("DraggablePicture", ui, false, 0, 0, -10);
		picture.tag = "imagen";
		info.uiTexture = picture.AddComponent<UITexture>();
		picture.AddComponent<UIDragObject>().target = picture.transform;
		picture.AddComponent<BoxCollider>().size = new Vector3(600, 400, 1);
		info.draggablePicture = picture;
		fotos.fondo_imagenes = Sprite("FondoImagenes", ui, "fondo_imagenes", false).gameObject;
		fotos.buttonsPanel = Obj("PhotoButtons", ui, false);
		fotos.nextImage_Button = Button("NextImageButton", fotos.buttonsPanel, fotos, "NextImage");
		fotos.previousImage_Button = Button("PreviousImageButton", fotos.buttonsPanel, fotos, "PreviousImage");
		fotos.imageCountLabel = Label("ImageCount", fotos.buttonsPanel, "");
		// Loaded while the scene is built.
		fotos.fotoNoDisponible = Resources.Load<Texture>("Images/no_disponible");
		fotos.resetImage = true;

		// Map: 3200 x 2400 pixels, its minimum corner at the map's origin.
		GameObject mymap = Obj("Map", null, false, mapX, 0, 0);
		mymap.transform.localScale = new Vector3(pixel, pixel, pixel);
		map.mymap = mymap;
		map.camForMap = mapCamera;
		// ConstrainToBounds measures the widgets under Map, so markers placed outside the texture
		// would widen the area the camera may show.
		draggable.rootForBounds = mymap.transform;
		// Centred at (1600, 1200) with a size of 3200 × 2400, the texture spans local 0 to 3200 by
		// 0 to 2400, which puts its minimum corner at the Map's origin.
		UITexture mapTexture = Obj("MapTexture", mymap, true, 1600, 1200, 1).AddComponent<UITexture>();
		mapTexture.mainTexture = Art("mapa", 3200, 2400);
		mapTexture.SetDimensions(3200, 2400);
		map.mapa = mapTexture.gameObject;
		mapTexture.gameObject.AddComponent<BoxCollider>().size = new Vector3(3200, 2400, 1);
		// Two messages on one object: a press (OnPress true) sends On_Drag_Over and the release
		// (OnPress false) sends On_Drag_Out, both to MapManager.
		foreach (string f in new[] { "On_Drag_Over", "On_Drag_Out" }) {
			UIButtonMessage m = mapTexture.gameObject.AddComponent<UIButtonMessage>();
			m.target = map.gameObject;
			m.functionName = f;
			m.trigger = f == "On_Drag_Over" ? UIButtonMessage.Trigger.OnPress : UIButtonMessage.Trigger.OnRelease;
		}
		map.miMarcador = Sprite("MiMarcador", mymap, "mi_posicion", false).gameObject;
		info.imagenMapa = Obj("MapImage", mymap, false);
		info.imagenMapa.AddComponent<UITexture>();
		map.gpsButton = Button("GpsButton", ui, map, "RefreshGPSData", false);
		map.gpsButtonMessage = Label("GpsButtonMessage", map.panel, "Pulsa el GPS para situarte en el mapa").gameObject;
		map.opacityPanel = Window("OpacityPanel", ui, "Buscando posición GPS...", "CancelGpsButton", map, "CancelLocalization");
		map.gpsMessageWindow = Window("GpsMessageWindow", ui, "No se ha podido obtener la posición GPS", "GpsMessageClose", map, "HideGpsMessageWindow");
		map.selectedMarkColor = new Color(1, 0, 0);
		// Four thresholds with extra-close 0.4 < close 0.6 < far 1.2 < extra-far 1.6.
		map.limiteCerca = 0.6f;
		map.limiteLejos = 1.2f;
		map.limiteExtraCerca = 0.4f;
		map.limiteExtraLejos = 1.6f;

		// 3D views and the AR camera.
		edificios.camera3D = camera3D;
		edificios.cam2D = cam2D;
		libros.camera3D = camera3D;
		libros.cameraAR = arCamera.GetComponent<Camera>();
		// Both anchors are active; the building anchor is the starting target.
		orbit.positionOrbitEdificios = Obj("OrbitEdificios", null, true, 0, 0, 200).transform;
		orbit.positionOrbitLibros = Obj("OrbitLibros", null, true, 0, 0, 300).transform;
		orbit.target = orbit.positionOrbitEdificios;
		orbit.distance = 20;
		orbit.orbitBuildingMin = 5;
		orbit.orbitBuildingMax = 60;
		orbit.orbitBookMinX = -30;
		orbit.orbitBookMaxX = 30;
		orbit.orbitBookMinY = 0;
		orbit.orbitBookMaxY = 45;
		orbit.canOrbit = true;
		Obj("TouchArea3D", camera3D).AddComponent<DetectTouches>();
		// The locked placeholders share the depths of the building and book anchors, 200 and 300,
		// and show the same locked texture.
		edificios.edificioLocked = Obj("EdificioLocked", null, false, 0, 0, 200);
		edificios.edificioLocked.AddComponent<Renderer>().material.mainTexture = info.lockedTexture;
		libros.libro3DLocked = Obj("LibroLocked", null, false, 0, 0, 300);
		GameObject lockedModel = Obj("LibroLockedModel", libros.libro3DLocked);
		lockedModel.AddComponent<Renderer>().material.mainTexture = info.lockedTexture;
		// The locked book's model gets the clip named open_ayuntamiento.
		Anim(lockedModel, Clip("open_ayuntamiento", 1));
		libros.botonAnterior = Button("BookPrevButton", ui, info, "Click_PreviousButton", false);
		libros.botonSiguiente = Button("BookNextButton", ui, info, "Click_NextButton", false);
		cameraManager.ARCamera = arCamera;
		cameraManager.opacityPanel = Sprite("AROpacityPanel", ui, "opacidad", false).gameObject;

		// Points, their bundles and the office.
		string[] ids = { "ayuntamiento", "iglesia", "puente" };
		string[] nombres = { "Ayuntamiento", "Iglesia del Juncal", "Puente de Santiago" };
		float[] lon = { -1.7890f, -1.7897f, -1.7700f }, lat = { 43.3380f, 43.3385f, 43.3250f };
		// Each manifest starts with a "// id" line and then holds one "file|kind" line per asset;
		// only the first point has book pages.
		string[] manifests = {
			"// ayuntamiento\nayuntamiento_3.png|imagen\nayuntamiento_4.png|imagen\nportada.png|libro\npagina1.png|libro\npagina2.png|libro\n",
			"// iglesia\niglesia_3.png|imagen\n",
			"// puente\npuente_4.png|imagen\n" };
		puntos.listaPuntos = new Punto[3];
		bundles.loadedBundles = new List<LoadedBundle>();
		for (int i = 0; i < 3; i++) {
			string id = ids[i];
			// packageWeight is formatted with the current culture and gives "1.5", "2.5" and "3.5"
			// for the three points.
			Punto p = new Punto { Nombre = nombres[i], titleKey = "titulo_" + id, textKey = "texto_" + id, longitude = lon[i], latitude = lat[i], bundleID = i, packageWeight = (1.5f + i).ToString("0.0"), tag = id };
			p.imagenMapa = Art("mapa_" + id, 120, 80);
			p.mark = Sprite("Marker_" + id, mymap, "marcador").gameObject;
			p.mark.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
			Anim(p.mark, Clip("marcador_pulso", 1, WrapMode.Loop));
			// No target is set, so UIButtonMessage sends Click_Marker to the marker itself, where
			// MarkerStatic holds the point's index.
			UIButtonMessage m = p.mark.AddComponent<UIButtonMessage>();
			m.functionName = "Click_Marker";
			p.mark.AddComponent<MarkerStatic>().indexPunto = i;
			p.edificio3D = Obj("Edificio_" + id, null, false, 0, 0, 200);
			p.edificio3D.AddComponent<Renderer>();
			Anim(p.edificio3D, Clip("edificio_" + id, 2));
			p.paginas = new Pagina[0];
			puntos.listaPuntos[i] = p;
			// Every point lists two images and the third (i = 2) lists three, unlike their
			// manifests, which have one or two image entries.
			List<ImageInfo> images = new List<ImageInfo> { new ImageInfo(id + "_1", new[] { "imagen" }), new ImageInfo(id + "_2", new[] { "imagen" }) };
			if (i == 2) images.Add(new ImageInfo(id + "_3", new[] { "imagen" }));
			// Book page names are given only for the first point, matching pagina1.png and
			// pagina2.png in its manifest.
			bundles.loadedBundles.Add(new LoadedBundle { bundleName = id, bundleAssets = new TextAsset { name = id, text = manifests[i] }, images = images, bookPagesImages = i == 0 ? new[] { "pagina1", "pagina2" } : new string[0] });
		}
		Punto ayuntamiento = puntos.listaPuntos[0];
		GameObject book = Obj("Libro_ayuntamiento", null, false, 0, 0, 300);
		ayuntamiento.libro3D = book;
		GameObject model = Obj("LibroModelo", book);
		ayuntamiento.openBookAnim = Clip("abrir_libro", 1);
		AnimationClip[] pageClips = { Clip("pagina_1", 0.5f), Clip("pagina_2", 0.5f) };
		// The open animation and the two page clips sit on the model, so every Pagina's clip is
		// also one of the model's clips.
		Anim(model, ayuntamiento.openBookAnim, pageClips[0], pageClips[1]);
		bookProperties props = book.AddComponent<bookProperties>();
		// The previous and next button anchors sit 3 units left and right of the book and 2 units
		// below it.
		props.position_botonAnterior = Obj("AnclaAnterior", book, true, -3, -2);
		props.position_botonSiguiente = Obj("AnclaSiguiente", book, true, 3, -2);
		props.paginaVacia = Obj("PaginaVacia", book, false);
		props.paginaVacia.AddComponent<Renderer>();
		ayuntamiento.portadaLibro = Obj("Portada", model).AddComponent<SkinnedMeshRenderer>();
		ayuntamiento.hoja = Obj("Hoja", model).AddComponent<SkinnedMeshRenderer>();
		ayuntamiento.portadaTextureName = "portada";
		ayuntamiento.paginas = new Pagina[2];
		for (int i = 0; i < 2; i++) {
			// Page i + 1 gets the text key libro_ayuntamiento_(i + 1), clip pagina_(i + 1) and
			// texture name pagina(i + 1), which ties it to the manifest's pagina files.
			ayuntamiento.paginas[i] = new Pagina { textKey = "libro_ayuntamiento_" + (i + 1), clip = pageClips[i], textureName = "pagina" + (i + 1), skMesh = Obj("Pagina" + (i + 1), model).AddComponent<SkinnedMeshRenderer>() };
		}
		oficina.mark = Sprite("Marker_oficina", mymap, "marcador_oficina").gameObject;
		oficina.mark.AddComponent<BoxCollider>().size = new Vector3(40, 40, 1);
		Anim(oficina.mark, Clip("marcador_pulso", 1, WrapMode.Loop));
		// With no target, Click_Oficina goes to the office marker itself; its MarkerStatic keeps
		// the default indexPunto.
		oficina.mark.AddComponent<UIButtonMessage>().functionName = "Click_Oficina";
		oficina.mark.AddComponent<MarkerStatic>();
		oficina.longitude = -1.7860f;
		oficina.latitude = 43.3370f;
		oficina.imagen = Art("oficina", 120, 80);

		historia.historias = new[] {
			new ClaseHistoria { historiaTitle = "historia_titulo_1", historiaText = "historia_texto_1" },
			new ClaseHistoria { historiaTitle = "historia_titulo_2", historiaText = "historia_texto_2" } };
		videos.videoList = new[] {
			new Video { nombre = "El alarde", descripcion = "El desfile de las fiestas de junio.", url = "http://video.example/alarde", duracion = "3:10" },
			new Video { nombre = "La bahía", descripcion = "Un paseo por la bahía al atardecer.", url = "http://video.example/bahia", duracion = "2:05" } };
		// The first language is Castellano, the same text that the language label starts with.
		options.idiomas = new[] {
			new Idioma { idioma = "Castellano", languageText = "Castellano", spriteName = "bandera_es" },
			new Idioma { idioma = "Euskara", languageText = "Euskara", spriteName = "bandera_eu" },
			new Idioma { idioma = "English", languageText = "English", spriteName = "bandera_en" } };
		options.audioSource = music;

		// Downloads and the debug console.
		bundles.URL = bundleUrl;
		downloads.window = Obj("DownloadWindow", ui, false);
		downloads.texturaPuntoActual = Obj("DownloadImage", downloads.window).AddComponent<UITexture>();
		downloads.texturaBordeImagen = Obj("DownloadImageBorder", downloads.window).AddComponent<UITexture>();
		downloads.labelNombre = Label("DownloadName", downloads.window, "");
		downloads.labelPesoDescarga = Label("DownloadWeight", downloads.window, "");
		downloads.botonDescargar = Button("DownloadButton", downloads.window, downloads, "DownloadBundle");
		// Only the cancel button starts hidden; the download and exit buttons show as soon as the
		// window opens.
		downloads.botonCancelar = Button("CancelDownloadButton", downloads.window, downloads, "CancelDownload", false);
		downloads.botonSalir = Button("ExitDownloadButton", downloads.window, downloads, "Hide");
		// Both progress bars start hidden and carry a UISlider, whose value Describe prints as
		// "progress".
		bundles.progressBar = Obj("ProgressBar", downloads.window, false);
		bundles.progressBar.AddComponent<UISlider>();
		bundles.miniProgressBar = Obj("MiniProgressBar", ui, false);
		bundles.miniProgressBar.AddComponent<UISlider>();
		downloads.MessageWindow = Window("MessageWindow", ui, "La descarga se ha cancelado", "MessageClose", downloads, "HideMessageWindow");
		downloads.LoadingWindow = Obj("LoadingWindow", ui, false);
		Label("LoadingText", downloads.LoadingWindow, "Cargando el contenido descargado...");
		downloads.closeLoadingWindowButton = Button("CloseLoadingButton", downloads.LoadingWindow, downloads, "CloseLoadingWindow", false);
		// The debug button is always visible and sends Show to DebugManager; the window it opens
		// starts inactive.
		Button("DebugButton", ui, debug, "Show");
		debug.debugWindow = Obj("DebugWindow", ui, false);
		UILabel debugLabel = Label("DebugList", debug.debugWindow, "");
		debug.debugList = debugLabel.gameObject.AddComponent<UITextList>();
		debug.debugList.textLabel = debugLabel;
	}
}
