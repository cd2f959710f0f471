using UnityEngine;
using Xunit;

public class MapTests {
	/// <summary>
	/// Local position is the space Get3DMapPosition results land in, as the corner checks below
	/// show, so placement is compared without the map's world transform.
	/// </summary>
	static Vector3 Local(string name) {
		return Play.Find(name).transform.localPosition;
	}

	static void Near(Vector3 expected, Vector3 actual) {
		// Uses a 0.01 distance tolerance rather than exact equality because positions come out of
		// float arithmetic; the message prints both vectors on failure.
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
	}

	[Fact]
	public void PointsShowCounterMarkerImageAndDownloadState() {
		Play.Load();
		// The assertions below expect the first point to show neither download control, the second
		// the download button and the third the downloaded mark.
		PlayerPrefs.SetInt("1", 0);
		PlayerPrefs.SetInt("2", 1);
		// The short wait lets the panel finish its delayed layout; PanelTests shows the counter
		// and paging buttons stay hidden until about 0.05 s have passed.
		Play.Do("click MapButton", "click PuntosButton", "wait 0.05");
		Assert.Equal("[0099CC]AYUNTAMIENTO[-]", Play.Text("Title"));
		Assert.Equal("1/3", Play.Text("Counter"));
		GameObject marker = Play.Find("Marker_ayuntamiento");
		Assert.Equal(MapManager.instance.selectedMarkColor, marker.GetComponent<UISprite>().color);
		// A selected marker is both tinted and animating; moving to another point returns it to
		// white and stops the animation, as checked after the first Next.
		Assert.True(marker.animation.isPlaying);
		Assert.Equal("mapa_ayuntamiento", Play.Find("MapImage").GetComponent<UITexture>().mainTexture.name);
		// The map image is placed 0.1 world units to the right of the selected marker.
		Near(marker.transform.position + Vector3.right * 0.1f, Play.Find("MapImage").transform.position);
		Assert.False(Play.Shown("DownloadPointButton") || Play.Shown("DownloadedSprite"));
		Play.Do("click NextButton", "wait 0.05");
		Assert.Equal(Color.white, marker.GetComponent<UISprite>().color);
		Assert.False(marker.animation.isPlaying);
		Assert.True(Play.Shown("DownloadPointButton") && !Play.Shown("DownloadedSprite"));
		Play.Do("click NextButton", "wait 0.05");
		Assert.True(Play.Shown("DownloadedSprite") && !Play.Shown("DownloadPointButton"));
		Play.Do("click NextButton", "wait 0.05");
		// Next from 3/3 wraps to 1/3, and two Previous clicks from 1/3 go to 3/3 and then 2/3.
		Assert.Equal("1/3", Play.Text("Counter"));
		Play.Do("click PreviousButton", "wait 0.05", "click PreviousButton", "wait 0.05");
		Assert.Equal("2/3", Play.Text("Counter"));
		// While the bundle manager reports a download in progress, the download button opens
		// nothing; once the flag is cleared, it opens the window for the current point.
		MyBundleManager.instance.downloading = true;
		Play.Do("click DownloadPointButton");
		Assert.False(Play.Shown("DownloadWindow"));
		MyBundleManager.instance.downloading = false;
		Play.Do("click DownloadPointButton");
		Assert.True(Play.Shown("DownloadWindow"));
		Assert.Equal("Iglesia del Juncal", Play.Text("DownloadName"));
	}

	[Fact]
	public void MapPlacesMarkersZoomsTurnsAndHidesTheImageWhilePressed() {
		Play.Load();
		MapManager map = MapManager.instance;
		Near(Vector3.zero, map.Get3DMapPosition(new Vector2(map.irunMinX, map.irunMinY)));
		// The box corners land on the plane's corners: min longitude/latitude at the origin and
		// max at (3200, 2400, 0).
		Near(new Vector3(3200, 2400, 0), map.Get3DMapPosition(new Vector2(map.irunMaxX, map.irunMaxY)));
		Near(map.Get3DMapPosition(new Vector2(-1.7700f, 43.3250f)), Local("Marker_puente"));
		Near(map.Get3DMapPosition(new Vector2(-1.7860f, 43.3370f)), Local("Marker_oficina"));
		Punto hidden = Puntos.instance.listaPuntos[2];
		hidden.hidden = true;
		hidden.mark.transform.localPosition = Vector3.zero;
		// After the third point is hidden and its marker moved to zero, re-running placement
		// leaves that marker at zero, so hidden points are skipped.
		map.PosicionarMarcadoresPuntos();
		Near(Vector3.zero, Local("Marker_puente"));

		Play.Do("click MapButton", "pinch MapTexture 5");
		// Pinching by 5 first overshoots to about 0.41; within a second the size springs back to
		// about 0.6. Pinching out from 1.5 overshoots to about 1.55–1.6 and settles near 1.2, so
		// the limits apply after the gesture.
		Assert.InRange(map.camForMap.orthographicSize, 0.4f, 0.42f);
		Play.Do("wait 1");
		Assert.InRange(map.camForMap.orthographicSize, 0.59f, 0.61f);
		map.camForMap.orthographicSize = 1.5f;
		Play.Do("pinch MapTexture 0.2");
		Assert.InRange(map.camForMap.orthographicSize, 1.55f, 1.6f);
		Play.Do("wait 1");
		Assert.InRange(map.camForMap.orthographicSize, 1.19f, 1.21f);

		Play.Do("heading 90");
		Assert.Equal(90, Play.Find("MiMarcador").transform.eulerAngles.z, 2);

		Play.Do("click PuntosButton");
		// Pressing the map texture hides the point image for as long as the press lasts.
		Engine.Send(Play.Find("MapTexture"), "OnPress", true);
		Assert.False(Play.Shown("MapImage"));
		Engine.Send(Play.Find("MapTexture"), "OnPress", false);
		Assert.True(Play.Shown("MapImage"));
	}

	[Fact]
	public void GpsFixInsideTheMapPlacesTheMarkerCentresAndOffersTheDownload() {
		Play.Load();
		Play.Do("click MapButton", "gps -1.7891 43.3381", "click GpsButton");
		// Starting a search shows the opacity panel; after about a second the simulated fix is
		// applied and the panel goes away.
		Assert.True(Play.Shown("OpacityPanel"));
		Play.Do("wait 1.1");
		MapManager map = MapManager.instance;
		Assert.True(Play.Shown("MiMarcador"));
		Near(map.Get3DMapPosition(new Vector2(-1.7891f, 43.3381f)), Local("MiMarcador"));
		Vector3 marker = Play.Find("MiMarcador").transform.position, cam = map.camForMap.transform.position;
		// The camera is centred on the own marker in x and y and keeps its own z.
		Near(new Vector3(marker.x, marker.y, cam.z), cam);
		Assert.False(Play.Shown("OpacityPanel"));
		Assert.True(Play.Shown("DownloadWindow"));
		Assert.Equal("Ayuntamiento", Play.Text("DownloadName"));
		Assert.Equal(0, PlayerPrefs.GetInt("0"));
		// HasKey is checked too because GetInt returns 0 for a missing key as well.
		Assert.True(PlayerPrefs.HasKey("0"));
	}

	[Fact]
	public void GpsFixOutsideTheMapHidesTheOwnMarker() {
		Play.Load();
		Play.Do("click MapButton", "gps -1.9000 43.3300", "click GpsButton", "wait 1.1");
		Vector3 camera = Play.Find("MapCamera").transform.position;
		Assert.Equal(101.67, camera.x, 2);
		Assert.Equal(1, camera.y, 2);
		// The download window opened by the inside fix is closed so that the final check sees only
		// what the outside fix leaves.
		Play.Do("gps -1.7891 43.3381", "click GpsButton", "wait 1.1", "click ExitDownloadButton");
		Assert.True(Play.Shown("MiMarcador"));
		Play.Do("gps -1.9000 43.3300", "click GpsButton", "wait 1.1");
		Assert.False(Play.Shown("MiMarcador") || Play.Shown("DownloadWindow"));
	}

	[Fact]
	public void GpsOffFailingOrSilentShowsTheMessageAndCancelStopsTheSearch() {
		Play.Load();
		Play.Do("click MapButton", "gps off", "click GpsButton");
		Assert.True(Play.Shown("GpsMessageWindow"));
		// "gps off" shows the message at once; "gps fail" shows it between 0.9 and 1.1 s and hides
		// the opacity panel.
		Play.Do("click GpsMessageClose", "gps fail", "click GpsButton", "wait 0.9");
		Assert.False(Play.Shown("GpsMessageWindow"));
		Play.Do("wait 0.2");
		Assert.True(Play.Shown("GpsMessageWindow") && !Play.Shown("OpacityPanel"));
		// With no answer at all, the message shows only between 9.9 and 10.1 s.
		Play.Do("click GpsMessageClose", "gps none", "click GpsButton", "wait 9.9");
		Assert.False(Play.Shown("GpsMessageWindow"));
		Play.Do("wait 0.2");
		Assert.True(Play.Shown("GpsMessageWindow"));
		// Cancelling during the search means that no marker, panel or download window appears once
		// the fix would have arrived.
		Play.Do("click GpsMessageClose", "gps -1.7891 43.3381", "click GpsButton", "click CancelGpsButton", "wait 1.1");
		Assert.False(Play.Shown("OpacityPanel") || Play.Shown("MiMarcador") || Play.Shown("DownloadWindow"));
	}

	[Fact]
	public void BoxEdgeIsOutsideAndTheNearestNearPointIsChosen() {
		Play.Load();
		MapManager map = MapManager.instance;
		// A value equal to the min longitude or the max latitude counts as outside, so the box
		// test is strict at its edges.
		Assert.False(map.IsInIrun(new Vector2(map.irunMinX, 43.33f)));
		Assert.False(map.IsInIrun(new Vector2(-1.8f, map.irunMaxY)));
		Assert.True(map.IsInIrun(new Vector2(-1.8f, 43.33f)));
		map.lastData = new Vector2(-1.7892f, 43.3382f);
		Assert.Same(Puntos.instance.listaPuntos[0], map.CheckForNearPlaces());
		map.lastData = new Vector2(-1.7896f, 43.3384f);
		Assert.Same(Puntos.instance.listaPuntos[1], map.CheckForNearPlaces());
		map.lastData = new Vector2(-1.7800f, 43.3300f);
		// A position far from every point returns null.
		Assert.Null(map.CheckForNearPlaces());
	}

	[Fact]
	public void MarkerTapsOpenThePointAndASecondTapClosesIt() {
		Play.Load();
		// Tapping a marker opens the points panel at that point and deselects the previously
		// selected marker.
		Play.Do("click MapButton", "click Marker_iglesia", "wait 0.05");
		Assert.Equal(MenusManager.subMenuSelections.puntos, MenusManager.instance.currentSubMenuSelection);
		Assert.Equal("2/3", Play.Text("Counter"));
		Assert.Equal(Color.white, Play.Find("Marker_ayuntamiento").GetComponent<UISprite>().color);
		Play.Do("click Marker_iglesia");
		// A second tap on the same marker closes the submenu, resets the point index to -1 and
		// un-tints the marker; the office marker toggles its own submenu the same way.
		Assert.Equal(MenusManager.subMenuSelections.none, MenusManager.instance.currentSubMenuSelection);
		Assert.Equal(-1, Puntos.instance.index);
		Assert.Equal(Color.white, Play.Find("Marker_iglesia").GetComponent<UISprite>().color);
		Play.Do("click Marker_oficina");
		Assert.Equal(MenusManager.subMenuSelections.oficinaturismo, MenusManager.instance.currentSubMenuSelection);
		Play.Do("click Marker_oficina");
		Assert.Equal(MenusManager.subMenuSelections.none, MenusManager.instance.currentSubMenuSelection);
	}

	[Fact]
	public void OfficeShowsItsTextMarkerAndImageAndClosingDeselects() {
		Play.Load();
		Play.Do("click MapButton", "click OficinaButton", "wait 0.05");
		Assert.Equal(Localization.Get("textooficinaturismo"), Play.Text("InfoText"));
		GameObject mark = OficinaTurismo.instance.mark;
		Assert.Equal(MapManager.instance.selectedMarkColor, mark.GetComponent<UISprite>().color);
		Assert.Equal("oficina", Play.Find("MapImage").GetComponent<UITexture>().mainTexture.name);
		Near(mark.transform.position + Vector3.right * 0.1f, Play.Find("MapImage").transform.position);
		// Clicking the office button again un-tints its marker and hides both the image and the
		// info panel.
		Play.Do("click OficinaButton");
		Assert.Equal(Color.white, mark.GetComponent<UISprite>().color);
		Assert.False(Play.Shown("MapImage") || Play.Shown("InfoPanel"));
	}

	[Fact]
	public void ImHereTakesThePointAsTheFixAndPhotosOfOpensItsPhotos() {
		Play.Load();
		Play.Do("click MapButton", "click PuntosButton", "wait 0.05", "click NextButton", "wait 0.05", "click EstoyAquiButton");
		Near(MapManager.instance.Get3DMapPosition(new Vector2(-1.7897f, 43.3385f)), Local("MiMarcador"));
		Assert.True(Play.Shown("MiMarcador") && Play.Shown("DownloadWindow"));
		Assert.Equal("Iglesia del Juncal", Play.Text("DownloadName"));
		// The photos button switches to the gallery's photo section, showing this point's first
		// picture and title.
		Play.Do("click ExitDownloadButton", "click FotosButton", "wait 0.05");
		Assert.Equal(MenusManager.menuSelections.gallery, MenusManager.instance.currentMenuSelection);
		Assert.Equal(MenusManager.subMenuSelections.fotografias, MenusManager.instance.currentSubMenuSelection);
		Assert.Equal("iglesia_1", Play.Find("DraggablePicture").GetComponent<UITexture>().mainTexture.name);
		Assert.Equal("[0099CC]IGLESIA DEL JUNCAL[-]", Play.Text("Title"));
	}
}
