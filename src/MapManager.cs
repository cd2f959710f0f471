/*
 * Drives the map screen by turning (longitude, latitude) pairs into local map positions through a
 * linear scale within fixed bounds. Start places the point and tourist-office markers, so
 * Puntos.instance and OficinaTurismo.instance must be set by then. On request it reads one GPS
 * fix, moves the user marker and passes the nearest point within a small threshold to the
 * downloads HUD. Each frame it rotates the user marker by the compass heading. While the map is
 * shown, it also turns a two-finger pinch into orthographic zoom, clamped to an outer range and
 * eased back toward an inner range when the pinch stops.
 */
using UnityEngine;
using System.Collections;

public class MapManager : MonoBehaviour {
	public GameObject panel;
	public GameObject mapa;
	public GameObject mymap;
	public Camera camForMap;
	public GameObject opacityPanel;
	public Vector2 lastData;
	public float lastDegrees = 0;
	public GameObject miMarcador;
	public GameObject gpsButton;
	private Vector3 centerOffset;
	public static MapManager instance;

	public Vector2 lastDataManual;

	/// <summary>
	/// Longitude (X) and latitude (Y) bounds of the mapped area; IsInIrun tests against them and
	/// Get3DMapPosition measures from the minimums.
	/// </summary>
	public float irunMinX = -1.868561f;
	public float irunMaxX = -1.749802f;
	public float irunMinY = 43.31437f;
	public float irunMaxY = 43.34798f;

	/// <summary>
	/// Start recomputes both scales from the map size and the bounds, replacing these inspector
	/// values.
	/// </summary>
	public float escala3DX = 25867.514f;
	public float escala3DY = -60220.17f;

	/// <summary>
	/// limiteCerca..limiteLejos is the orthographic size range the camera eases back into when no
	/// pinch is active; AjustarAMasCercano expects limiteCerca below limiteLejos.
	/// </summary>
	public float limiteLejos;
	public float limiteCerca;
	
	/// <summary>
	/// Hard clamp on orthographic size applied after every pinch step.
	/// </summary>
	public float limiteExtraCerca;
	public float limiteExtraLejos;

	/// <summary>
	/// Map size in local units used to derive the scales; Start resets these to 3200 by 2400.
	/// </summary>
	public int tamX_mapa = 3200;
	public int tamY_mapa = 2400;

	public GameObject gpsButtonMessage;
	public int secondsToWaitData;
	/// <summary>
	/// Gates pinch zoom in Update; Show sets it and Hide clears it.
	/// </summary>
	private bool canZoom = false;

	public GameObject gpsMessageWindow;
	/// <summary>
	/// Marker highlighted by the last animated CenterOnMarker call; DeselectMarker restores its
	/// look but keeps the reference.
	/// </summary>
	public GameObject lastMarker;
	public Color selectedMarkColor;

	void Awake(){
		instance = this;
		secondsToWaitData = 10;
	}

	void Start(){
		tamX_mapa = 3200;
		tamY_mapa = 2400;

		// Worked example: 3200 / (-1.749802 + 1.868561) = 3200 / 0.118759 ≈ 26945 units per degree
		// of longitude; for latitude, 2400 / 0.03361 ≈ 71407.
		escala3DX = (tamX_mapa) / (irunMaxX - irunMinX);
		escala3DY = (tamY_mapa) / (irunMaxY - irunMinY);
		centerOffset = mymap.transform.position;

		PosicionarMarcadoresPuntos();
		PosicionarMarcadorOficinaTurismo();
	}
	
	public void Show(){
		NGUITools.SetActive(panel, true);
		NGUITools.SetActive(mymap, true);
		NGUITools.SetActive(gpsButtonMessage, true);
		NGUITools.SetActive(gpsButton, true);
		MenusManager.instance.SetBackGround(false);
		NGUITools.SetActive(camForMap.gameObject, true);
		canZoom = true;
	}
	
	public void Hide(){
		NGUITools.SetActive(panel, false);
		NGUITools.SetActive(mymap, false);
		NGUITools.SetActive(gpsButton, false);
		MenusManager.instance.SetBackGround(true);
		NGUITools.SetActive(camForMap.gameObject, false);		
		canZoom = false;
	}

	public void HideGpsMessageWindow(){
		NGUITools.SetActive(gpsMessageWindow, false);
		NGUITools.SetActive(opacityPanel, false);
	}

	/// <summary>
	/// Coroutine that reads one GPS fix. It shows the GPS message window and ends if location is
	/// disabled, if the service is still initializing after secondsToWaitData one-second polls, or
	/// if it failed; otherwise it stores the fix and calls UseInfoToLocalize before stopping the
	/// service.
	/// </summary>
	public IEnumerator StartMap(){
		if (!Input.location.isEnabledByUser){
			NGUITools.SetActive(gpsMessageWindow, true);
			yield break;
		}
		
		NGUITools.SetActive(opacityPanel,true);
		// Unity's parameters here are desired accuracy and update distance, both in meters.
		Input.location.Start(15f, 4f);
		Input.compass.enabled = true;

		int maxWait = secondsToWaitData;

		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
			yield return new WaitForSeconds(1);
			maxWait--;
		}

		// A counter of 0 means every wait was spent (ten seconds with the Awake value) and is
		// treated as a timeout.
		if (maxWait < 1) {
			CancelLocalization();
			NGUITools.SetActive(gpsMessageWindow, true);
			yield break;
		}
		
		if (Input.location.status == LocationServiceStatus.Failed) {
			CancelLocalization();
			NGUITools.SetActive(gpsMessageWindow, true);
			yield break;
		}
		else{
			LocationInfo info = Input.location.lastData;

			// Stored as (longitude, latitude) so x and y line up with the bound and scale fields.
			lastData = new Vector2(info.longitude,info.latitude);
			
			UseInfoToLocalize ();
		}
		
		Input.location.Stop();
		NGUITools.SetActive(opacityPanel,false);
	}

	public void CancelLocalization(){
		NGUITools.SetActive(opacityPanel,false);
		// Stopping by name only affects coroutines started through the string overload, which is
		// how RefreshGPSData starts it.
		StopCoroutine ("StartMap");
		Input.location.Stop();
	}

	/// <summary>
	/// Places the user marker and, if no bundle download is running, hands the nearest qualifying
	/// point to the downloads HUD. It then moves the map camera onto the marker, keeping the
	/// camera's own z, and pulls it back inside the drag bounds.
	/// </summary>
	public void UseInfoToLocalize(){
		RefreshMarkerInMap ();
		Punto punto = CheckForNearPlaces ();
		if(!MyBundleManager.instance.downloading && punto!=null){
			DownloadsHUDManager.instance.SetCurrentDownload(punto);
		}

		NGUITools.SetActive (opacityPanel,false);

		camForMap.transform.position = new Vector3(miMarcador.transform.position.x,miMarcador.transform.position.y,camForMap.transform.position.z);
		camForMap.GetComponent<UIDraggableCamera>().ConstrainToBounds(true);
	}
	
	/// <summary>
	/// With animate false nothing changes. Otherwise the previous marker turns white, its animation
	/// stops and its rotation resets; the new marker takes selectedMarkColor, plays its animation
	/// and becomes lastMarker. Each marker needs a UISprite and an animation component.
	/// </summary>
	public void CenterOnMarker(GameObject marker, bool animate){
		if(animate){
			if(lastMarker!=null){
				if(lastMarker.transform.childCount>0){
					lastMarker.GetComponent<UISprite>().color = Color.white;
				}
				else{
					lastMarker.GetComponent<UISprite>().color = Color.white;
				}
				lastMarker.animation.Stop();
				lastMarker.transform.rotation = Quaternion.identity;
			}
			if(marker.transform.childCount>0){
				marker.GetComponent<UISprite>().color = selectedMarkColor;
			}
			else{
				marker.GetComponent<UISprite>().color = selectedMarkColor;
			}
			marker.animation.Play();
			lastMarker = marker;
		}
	}

	/// <summary>
	/// Clears the selected point index to -1 whether or not a marker was highlighted.
	/// </summary>
	public void DeselectMarker(){
		if(lastMarker!=null){
			if(lastMarker.transform.childCount>0){
				lastMarker.GetComponent<UISprite>().color = Color.white;
			}
			else{
				lastMarker.GetComponent<UISprite>().color = Color.white;
			}
			lastMarker.animation.Stop();
			lastMarker.transform.rotation = Quaternion.identity;
		}
		Puntos.instance.index = -1;
	}

	/// <summary>
	/// Hides the information panel's map image during a drag over the map, but only while the
	/// points or tourist-office submenu is open; On_Drag_Out shows it again under the same
	/// condition.
	/// </summary>
	public void On_Drag_Over(){
		if(MenusManager.instance.currentSubMenuSelection == MenusManager.subMenuSelections.puntos
		   || MenusManager.instance.currentSubMenuSelection==MenusManager.subMenuSelections.oficinaturismo){
			InformationManager.instance.SetMapImage(false);
		}
	}

	public void On_Drag_Out(){
		if(MenusManager.instance.currentSubMenuSelection == MenusManager.subMenuSelections.puntos
		   || MenusManager.instance.currentSubMenuSelection==MenusManager.subMenuSelections.oficinaturismo){
			InformationManager.instance.SetMapImage(true);
		}
	}

	/// <summary>
	/// Returns this frame's zoom amount. With fewer than two touches it returns 0 and restores
	/// one-finger dragging. With two touches it returns 0 unless both are moving; otherwise it
	/// returns the summed movement lengths times velZoom, negated when the fingers moved closer
	/// together.
	/// </summary>
	private float GetTouchInfo(){

		if (Input.touchCount > 1) {
			// Turning off touch input and zeroing the drag scale keeps the two-finger gesture from
			// panning the camera.
			camForMap.GetComponent<UICamera>().useTouch = false;
			camForMap.GetComponent<UIDraggableCamera>().scale = Vector2.zero;
			Touch firstTouch = Input.touches[0];
			Touch secondTouch = Input.touches[1];
			if(firstTouch.phase!= TouchPhase.Moved || secondTouch.phase != TouchPhase.Moved){
				return 0;
			}
			// Find the position in the previous frame of each touch.
			Vector2 firstTouchPrevPos = firstTouch.position - firstTouch.deltaPosition;
			Vector2 secondTouchPrevPos = secondTouch.position - secondTouch.deltaPosition;
			Vector2 firstTouchCurPos = firstTouch.position;
			Vector2 secondTouchCurPos = secondTouch.position;
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (firstTouchPrevPos - secondTouchPrevPos).magnitude;
			float touchDeltaMag = (firstTouchCurPos - secondTouchCurPos).magnitude;
			if((Input.GetTouch(0).phase==TouchPhase.Moved || Input.GetTouch(1).phase==TouchPhase.Moved)){
				// Worked example: moves of 10 and 20 pixels with the fingers spreading give (10 +
				// 20) × 0.0015 = 0.045.
				float deltaMagnitudeDiff = Mathf.Abs(firstTouch.deltaPosition.magnitude + secondTouch.deltaPosition.magnitude);
				if(prevTouchDeltaMag>touchDeltaMag){
					deltaMagnitudeDiff = -deltaMagnitudeDiff;
				}
				else{
					deltaMagnitudeDiff = Mathf.Abs(deltaMagnitudeDiff);
				}
				return deltaMagnitudeDiff*velZoom;
			}
			return -1;
		}
		else{
			camForMap.GetComponent<UICamera>().useTouch = true;
			camForMap.GetComponent<UIDraggableCamera>().scale = Vector2.one;
			return 0;
		}
	}

	/// <summary>
	/// Acts only when the size is outside limiteCerca..limiteLejos and eases it toward the limit it
	/// crossed. With cerca 2 and lejos 5, size 6 gives -1 &lt; 4 and heads to 5, while size 1 gives
	/// 4 &lt; -1 false and heads to 2. Each frame SmoothDamp moves the size part of the way,
	/// carrying vel between frames, with a 0.2 s smooth time.
	/// </summary>
	private void AjustarAMasCercano(){
		if(camForMap.orthographicSize > limiteLejos || camForMap.orthographicSize < limiteCerca){
			float diferenciaEnLejos = limiteLejos - camForMap.orthographicSize;
			if(diferenciaEnLejos < camForMap.orthographicSize - limiteCerca){
				float current = camForMap.orthographicSize;
				camForMap.orthographicSize = Mathf.SmoothDamp(current,limiteLejos,ref vel,0.2f);
			}
			else{
				float current = camForMap.orthographicSize;
				camForMap.orthographicSize = Mathf.SmoothDamp(current,limiteCerca,ref vel,0.2f);
			}
			camForMap.GetComponent<UIDraggableCamera>().ConstrainToBounds(true);
		}
	}

	/// <summary>
	/// Subtracting the amount means spreading (positive) shrinks the size and zooms in, while
	/// pinching (negative) zooms out; the result is then clamped to the extra limits.
	/// </summary>
	private void AplicarScroll(float scroll){
		camForMap.GetComponent<UIDraggableCamera>().ConstrainToBounds(true);
		camForMap.orthographicSize -= scroll;
		camForMap.GetComponent<UIDraggableCamera>().ConstrainToBounds(true);
		camForMap.orthographicSize = Mathf.Clamp(camForMap.orthographicSize,limiteExtraCerca,limiteExtraLejos);
	}

	// Update is called once per frame
	public void Update () {
		// The compass heading is applied every frame, even while the map is hidden; zoom input is
		// read only while canZoom is set.
		float scroll = 0;
		SetDirection();
		if(canZoom){
			scroll = GetTouchInfo();
			if(scroll!=0){
				AplicarScroll(scroll);
			}
			else{
				AjustarAMasCercano();
			}
		}
	}

	public void RefreshGPSData(){
		StartCoroutine ("StartMap");
	}

	/// <summary>
	/// Shows the user marker at its mapped position only while lastData is inside the bounds;
	/// otherwise the marker is hidden.
	/// </summary>
	public void RefreshMarkerInMap(){
		bool inIrun = IsInIrun (lastData);
		if(inIrun){
			NGUITools.SetActive(miMarcador, true);
			Vector2 markerPosition = Get3DMapPosition (lastData);
			// Assigning the Vector2 sets localPosition's z to 0.
			miMarcador.transform.localPosition = markerPosition;
		}
		else{
			NGUITools.SetActive(miMarcador, false);
		}
	}

	public void SetMarkInMap(Vector2 receivedData, GameObject mark){
		NGUITools.SetActive(mark,true);
		Vector2 markPosition = Get3DMapPosition (receivedData);
		mark.transform.localPosition = markPosition;
	}

	public void PosicionarMarcadoresPuntos(){
		foreach(Punto p in Puntos.instance.listaPuntos){
			if(p.mark!=null && !p.hidden){
				SetMarkInMap(new Vector2(p.longitude,p.latitude),p.mark);
			}
		}
	}

	public void PosicionarMarcadorOficinaTurismo(){
		if(OficinaTurismo.instance.mark!=null){
			SetMarkInMap(new Vector2(OficinaTurismo.instance.longitude,OficinaTurismo.instance.latitude),OficinaTurismo.instance.mark);
		}
	}

	/// <summary>
	/// Linear map measured from the minimum corner; for example, longitude -1.8 gives (-1.8 +
	/// 1.868561) × 26945 ≈ 1847.
	/// </summary>
	public Vector2 Get3DMapPosition(Vector2 datos){
		return new Vector2((datos.x - irunMinX) * escala3DX , (datos.y - irunMinY) * escala3DY);
	}

	/// <summary>
	/// The comparisons are strict, so a point exactly on an edge counts as outside.
	/// </summary>
	public bool IsInIrun(Vector2 data){
		if(data.x < irunMaxX && data.x > irunMinX){
			if(data.y < irunMaxY && data.y > irunMinY){
				return true;
			}
			return false;
		}
		return false;
	}
	private float minLatitudeToDownload = 0.00065f; //diferencia entre Latitudes con respecto a las latitudes de un punto, para comprobar cual de todos los puntos está más cerca
	private float minLongitudeToDownload = 0.0006f; //diferencia entre Longitudes con respecto a las longitudes de un punto, para comprobar cual de todos los puntos está más cerca
	/// <summary>
	/// vel is the SmoothDamp velocity carried between frames; velZoom converts pinch pixels into
	/// orthographic size units.
	/// </summary>
	private float vel = 0.1f;
	private float velZoom = 0.0015f;

	/// <summary>
	/// Returns the point with the smallest offset among those within 0.0006 of longitude and
	/// 0.00065 of latitude, or null if none qualifies. It also stores every point's offset in
	/// p.diff. Offsets compare absolute coordinates, so lastData (-1.8, 43.33) and a point at
	/// (-1.8004, 43.3305) give (0.0004, 0.0005), which is within both limits.
	/// </summary>
	public Punto CheckForNearPlaces(){

		Punto punto = new Punto ();
		punto = null;
		float nearDistance = Mathf.Infinity;

		foreach(Punto p in Puntos.instance.listaPuntos){
			Vector2 dif = new Vector2(Mathf.Abs(Mathf.Abs(lastData.x) - Mathf.Abs(p.longitude)), Mathf.Abs(Mathf.Abs(lastData.y) - Mathf.Abs(p.latitude)));
			p.diff = dif;
			if(dif.y <= minLatitudeToDownload && dif.x <= minLongitudeToDownload && dif.magnitude < nearDistance){
				nearDistance = dif.magnitude;
				punto = p;
			}
		}

		return punto;
	}

	/// <summary>
	/// Sets the marker's Z angle to 180 minus the compass heading: heading 0 gives 180 and heading
	/// 90 gives 90.
	/// </summary>
	public void SetDirection(){
		float degree = 121;

		degree = Input.compass.magneticHeading;

		miMarcador.transform.eulerAngles = new Vector3(0,0,-degree+180);
	}
}
