/*
 * Drives the AR camera through Play's command strings. A building or book is shown on found and
 * hidden on lost, given the same two numbers. A book whose bundle is not on disk shows the locked
 * book instead. Turning the camera off hides every AR panel again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CameraTests {
	[Fact]
	public void CameraTurnsOnAndAFoundBuildingShowsWithItsText() {
		Play.Load();
		Play.Do("click CameraButton");
		Assert.Equal(Localization.Get("mensaje_ar"), Play.Text("ARLabel"));
		// Right after the click the opacity panel is up and the camera still hidden; the next step
		// shows them swapped after 0.1 s.
		Assert.True(Play.Shown("AROpacityPanel") && !Play.Shown("ARCamera"));
		Play.Do("wait 0.1");
		Assert.True(Play.Shown("ARCamera"));
		Assert.False(Play.Shown("AROpacityPanel") || Play.Shown("GeneralBackground"));
		Play.Do("found 1 0", "wait 0.05");
		Assert.True(Play.Shown("Edificio_iglesia"));
		// The building plays its own clip, named in lower case after the object.
		Assert.Equal("edificio_iglesia", Play.Find("Edificio_iglesia").animation.playingClip);
		Assert.Equal("[0099CC]IGLESIA DEL JUNCAL[-]", Play.Text("Title"));
		Assert.Equal(Localization.Get("texto_iglesia"), Play.Text("InfoText"));
		// The counter stays hidden while the AR text fills InfoText.
		Assert.False(Play.Shown("Counter"));
		Play.Do("lost 1 0");
		Assert.False(Play.Shown("Edificio_iglesia"));
		Play.Do("click CameraButton");
		Assert.False(Play.Shown("ARCamera") || Play.Shown("ARInformation") || Play.Shown("InfoPanel"));
		Assert.True(Play.Shown("GeneralBackground"));
	}

	[Fact]
	public void FoundDownloadedBookOpensTurnsPagesHidesWhenLostAndRestoresItsButtons() {
		// The bundle file is put in the data folder before the scene starts, so it is loaded from
		// disk without a download; WaitFor holds until it reports loaded.
		Play.Load(prepare: dir => BundleServer.Copy("ayuntamiento", dir));
		Play.WaitFor(() => MyBundleManager.instance.loadedBundles[0].isLoaded);
		Play.Do("click CameraButton", "wait 0.1", "found 0 1");
		Assert.True(Play.Shown("Libro_ayuntamiento"));
		Assert.Equal("pagina1", Play.Find("Pagina1").GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("Has encontrado una imagen!", Play.Text("ARLabel"));
		// After a second the book is on its first page, so only the next button shows.
		Play.Do("wait 1");
		Assert.True(Play.Shown("BookNextButton") && !Play.Shown("BookPrevButton"));
		// Projects the AnclaSiguiente anchor from the AR camera to the screen and back into the 2D
		// camera's world; the button must sit within 0.01 of it.
		Vector3 anchor = Edificios3D.instance.cam2D.ScreenToWorldPoint(Libros3D.instance.cameraAR.WorldToScreenPoint(Play.Find("AnclaSiguiente").transform.position));
		Assert.True(Vector2.Distance(anchor, Play.Find("BookNextButton").transform.position) < 0.01f);
		Play.Do("click BookNextButton", "wait 0.5");
		Assert.Equal(Localization.Get("libro_ayuntamiento_1"), Play.Text("InfoText"));
		Assert.False(Play.Shown("Counter"));
		// Losing the target hides the book and both page buttons, and finding it again brings both
		// back with the turned page (index 1) kept.
		Play.Do("lost 0 1");
		Assert.False(Play.Shown("Libro_ayuntamiento") || Play.Shown("BookNextButton") || Play.Shown("BookPrevButton"));
		Play.Do("found 0 1");
		Assert.True(Play.Shown("Libro_ayuntamiento") && Play.Shown("BookNextButton") && Play.Shown("BookPrevButton"));
		Assert.Equal(1, Libros3D.instance.currentPage);
	}

	[Fact]
	public void FoundBookWithoutBundleShowsTheLockedBookUntilLost() {
		// No bundle is copied here, so the found book has no content and the locked book with its
		// help button stands in.
		Play.Load();
		Play.Do("click CameraButton", "wait 0.1", "found 0 1");
		Assert.True(Play.Shown("LibroLocked") && Play.Shown("HelpButton"));
		Assert.False(Play.Shown("Libro_ayuntamiento"));
		Assert.Equal("Has encontrado una imagen!", Play.Text("ARLabel"));
		Play.Do("lost 0 1");
		Assert.False(Play.Shown("LibroLocked"));
	}
}
