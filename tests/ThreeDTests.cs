/*
 * Exercises the 3D gallery: building models and books that appear only when their bundle is
 * present, the orbit camera's drag and pinch limits, and page turning in the book.
 * LoadWithFirstBundle has BundleServer copy the first bundle into the new data folder before the
 * scene starts. It then runs the game until the bundle manager reports that bundle loaded. Plain
 * Play.Load leaves no bundle, so the points checked then show their locked placeholder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ThreeDTests {
	static void LoadWithFirstBundle() {
		Play.Load(prepare: dir => BundleServer.Copy("ayuntamiento", dir));
		// WaitFor gives up after five seconds, so a bundle that never loads surfaces as a failure
		// in the later assertions.
		Play.WaitFor(() => MyBundleManager.instance.loadedBundles[0].isLoaded);
	}

	static Transform Camera3D() {
		return Play.Find("Camera3D").transform;
	}

	[Fact]
	public void BuildingsShowTheModelWhenDownloadedAndTheLockedOneOtherwise() {
		LoadWithFirstBundle();
		Play.Do("click GalleryButton", "click Edificios3DButton", "wait 0.05");
		Assert.True(Play.Shown("Camera3D") && Play.Shown("Edificio_ayuntamiento"));
		// The camera starts 20 units from the buildings' orbit centre.
		Assert.Equal(20, Vector3.Distance(Camera3D().position, CameraOrbit.instance.positionOrbitEdificios.position), 3);
		Assert.Equal("1/3", Play.Text("Counter"));
		Assert.False(Play.Shown("EdificioLocked") || Play.Shown("HelpButton"));
		Play.Do("click NextButton", "wait 0.05");
		Assert.False(Play.Shown("Edificio_ayuntamiento"));
		// A point whose bundle is missing shows the locked model together with the help button.
		Assert.True(Play.Shown("EdificioLocked") && Play.Shown("HelpButton"));
		Assert.Equal("[0099CC]IGLESIA DEL JUNCAL[-]", Play.Text("Title"));
		Play.Do("click PreviousButton", "wait 0.05", "click PreviousButton", "wait 0.05");
		Assert.Equal("3/3", Play.Text("Counter"));
		Play.Do("click Edificios3DButton");
		Assert.False(Play.Shown("Camera3D") || Play.Shown("EdificioLocked") || Play.Shown("HelpButton"));
		Play.Do("click Edificios3DButton", "wait 0.05");
		// Closing and reopening the buildings view keeps the current index at 3/3.
		Assert.Equal("3/3", Play.Text("Counter"));
	}

	[Fact]
	public void DragOrbitsWithPitchClampedAndPinchZoomsWithinLimits() {
		Play.Load();
		Play.Do("click GalleryButton", "click Edificios3DButton", "drag TouchArea3D 0 200");
		// Dragging up stops the pitch at 5 degrees, and a larger drag the other way stops it at
		// 60, which are the limits.
		Assert.Equal(5, Camera3D().eulerAngles.x, 2);
		Play.Do("drag TouchArea3D 0 -300", "wait 0.5");
		Assert.Equal(60, Camera3D().eulerAngles.x, 2);
		float yaw = Camera3D().eulerAngles.y;
		Play.Do("drag TouchArea3D 200 0");
		float afterDrag = Camera3D().eulerAngles.y;
		Assert.NotEqual(yaw, afterDrag, 1);
		Play.Do("wait 0.1");
		float spin = Mathf.Abs(Camera3D().eulerAngles.y - afterDrag);
		Play.Do("wait 0.5");
		float later = Camera3D().eulerAngles.y;
		Play.Do("wait 0.1");
		// After the drag the yaw keeps turning, and the later turn over 0.1 s is no larger than
		// the first one, so the spin decays.
		Assert.InRange(Mathf.Abs(Camera3D().eulerAngles.y - later), 0, spin);
		Assert.True(spin > 0.1f);
		Play.Do("pinch TouchArea3D 3");
		// Distance starts at 20; pinching in stops at 12.5 and repeated pinching out stops at 25.
		Assert.Equal(12.5f, CameraOrbit.instance.distance);
		Play.Do("pinch TouchArea3D 0.1", "pinch TouchArea3D 0.1");
		Assert.Equal(25f, CameraOrbit.instance.distance);
	}

	[Fact]
	public void BookOpensWithItsTexturesAndTurnsPages() {
		LoadWithFirstBundle();
		Play.Do("click GalleryButton", "click Libros3DButton");
		Assert.True(Play.Shown("Libro_ayuntamiento"));
		Assert.Equal("portada", Play.Find("Portada").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("pagina2", Play.Find("Pagina2").GetComponent<Renderer>().material.mainTexture.name);
		Animation anim = Play.Find("LibroModelo").animation;
		Assert.Equal("abrir_libro", anim.playingClip);
		Assert.False(Play.Shown("BookNextButton"));
		Play.Do("wait 1");
		// The Next button appears only after the one-second opening animation, and Previous stays
		// hidden on the cover.
		Assert.True(Play.Shown("BookNextButton") && !Play.Shown("BookPrevButton"));
		Camera cam2D = Edificios3D.instance.cam2D;
		// The 2D button is placed where the anchor in the 3D scene projects onto the screen; only
		// x and y are compared.
		Vector3 anchor = cam2D.ScreenToWorldPoint(Play.Find("Camera3D").camera.WorldToScreenPoint(Play.Find("AnclaSiguiente").transform.position));
		Vector3 button = Play.Find("BookNextButton").transform.position;
		Assert.True(Vector2.Distance(anchor, button) < 0.01f);
		Play.Do("click BookNextButton");
		Assert.Equal("pagina_1", anim.playingClip);
		Play.Do("wait 0.5");
		Assert.Equal(Localization.Get("libro_ayuntamiento_1"), Play.Text("InfoText"));
		Assert.Equal("1/3", Play.Text("Counter"));
		Assert.True(Play.Shown("BookPrevButton") && Play.Shown("BookNextButton"));
		Play.Do("click BookNextButton", "wait 0.5");
		Assert.Equal(Localization.Get("libro_ayuntamiento_2"), Play.Text("InfoText"));
		Assert.False(Play.Shown("BookNextButton"));
		Play.Do("click BookPrevButton");
		Assert.Equal("pagina_2", anim.playingClip);
		// Going back replays the same page clip at speed -1 rather than using a separate clip.
		Assert.Equal(-1, anim["pagina_2"].speed);
		Play.Do("wait 0.5");
		Assert.Equal(Localization.Get("libro_ayuntamiento_1"), Play.Text("InfoText"));
		Assert.True(Play.Shown("BookPrevButton") && Play.Shown("BookNextButton"));
	}

	[Fact]
	public void PagesStopAtTheLastAndAtTheCover() {
		LoadWithFirstBundle();
		Play.Do("click GalleryButton", "click Libros3DButton", "wait 1", "click BookNextButton", "wait 0.5", "click BookNextButton", "wait 0.5");
		// Calling Next directly on the last page doesn't advance past page 2, and Previous on the
		// cover stays at 0.
		InformationManager.instance.Click_NextButton();
		Play.Do("wait 0.6");
		Assert.Equal(2, Libros3D.instance.currentPage);
		Play.Do("click BookPrevButton", "wait 0.5", "click BookPrevButton", "wait 0.5");
		Assert.Equal(0, Libros3D.instance.currentPage);
		Assert.False(Play.Shown("BookPrevButton"));
		InformationManager.instance.Click_PreviousButton();
		Play.Do("wait 0.6");
		Assert.Equal(0, Libros3D.instance.currentPage);
	}

	[Fact]
	public void WithoutBundleOrBookTheLockedBookShowsOpenAndTheOrbitClampsBothAxes() {
		Play.Load();
		Play.Do("click GalleryButton", "click Libros3DButton", "wait 0.05");
		Assert.True(Play.Shown("LibroLocked") && Play.Shown("HelpButton"));
		Assert.False(Play.Shown("Libro_ayuntamiento"));
		// The locked book's open animation is set to its end, so it appears already open.
		Assert.Equal(1, Play.Find("LibroLockedModel").animation["open_ayuntamiento"].normalizedTime);
		Play.Do("click NextButton", "wait 0.05");
		Assert.True(Play.Shown("LibroLocked") && Play.Shown("HelpButton"));
		Play.Do("drag TouchArea3D 400 300");
		// In the books view a drag of (400, 300) stops at 30 degrees of yaw and 0 of pitch, so
		// both axes are clamped.
		Assert.Equal(30, Camera3D().eulerAngles.y, 2);
		Assert.Equal(0, Camera3D().eulerAngles.x, 2);
	}
}
