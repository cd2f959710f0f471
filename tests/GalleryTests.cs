/*
 * Drives the gallery through Play's command strings. Photos step through the images of a point,
 * wrapping at both ends, and step from point to point. An image past the second needs its bundle,
 * else a no_disponible texture stands in. Pinches on the picture zoom within fixed limits, and two
 * resting fingers pause dragging. Videos show a title, a description with a link that opens its
 * address, and a counter.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GalleryTests {
	static UITexture Picture() {
		return Play.Find("DraggablePicture").GetComponent<UITexture>();
	}

	[Fact]
	public void PhotosShowTheImagesAndStepThroughImagesAndPoints() {
		Play.Load();
		Play.Do("click GalleryButton", "click FotografiasButton", "wait 0.05");
		// The first point opens on its first image, 64 wide, one of two.
		Assert.Equal("ayuntamiento_1", Picture().mainTexture.name);
		Assert.Equal(64, Picture().width);
		Assert.Equal("1/2", Play.Text("ImageCount"));
		Assert.Equal("[0099CC]AYUNTAMIENTO[-]", Play.Text("Title"));
		Assert.True(Play.Shown("HelpButton"));
		// Next from 1/2 gives 2/2 and plays the click sound; Next again wraps to 1/2, and Previous
		// from there wraps back to 2/2.
		Play.Do("click NextImageButton");
		Assert.Equal("ayuntamiento_2", Picture().mainTexture.name);
		Assert.Equal("click_boton", Camera.main.audio.oneShots[Camera.main.audio.oneShots.Count - 1].name);
		Play.Do("click NextImageButton");
		Assert.Equal("1/2", Play.Text("ImageCount"));
		Play.Do("click PreviousImageButton");
		Assert.Equal("2/2", Play.Text("ImageCount"));
		// Previous from the first point wraps to the puente point, with three images and no help
		// button; two Nexts from there reach iglesia.
		Play.Do("click PreviousButton", "wait 0.05");
		Assert.Equal("puente_1", Picture().mainTexture.name);
		Assert.Equal("1/3", Play.Text("ImageCount"));
		Assert.False(Play.Shown("HelpButton"));
		Play.Do("click NextButton", "wait 0.05", "click NextButton", "wait 0.05");
		Assert.Equal("iglesia_1", Picture().mainTexture.name);
		Assert.Equal("[0099CC]IGLESIA DEL JUNCAL[-]", Play.Text("Title"));
	}

	[Fact]
	public void ImagesBeyondTheSecondNeedTheBundle() {
		Play.Load();
		// The third puente image has no bundle yet, so the no_disponible texture shows.
		Play.Do("click GalleryButton", "click FotografiasButton", "wait 0.05", "click PreviousButton", "click NextImageButton", "click NextImageButton");
		Assert.Equal("3/3", Play.Text("ImageCount"));
		Assert.Equal("no_disponible", Picture().mainTexture.name);
		Play.Load(prepare: dir => BundleServer.Copy("puente", dir));
		Play.WaitFor(() => MyBundleManager.instance.loadedBundles[2].isLoaded);
		// With the puente bundle loaded the point has four images, and the third is the 640-wide
		// bundle texture.
		Play.Do("click GalleryButton", "click FotografiasButton", "wait 0.05", "click PreviousButton", "click NextImageButton", "click NextImageButton");
		Assert.Equal("3/4", Play.Text("ImageCount"));
		Assert.Equal("puente_3", Picture().mainTexture.name);
		Assert.Equal(640, Picture().width);
	}

	[Fact]
	public void PinchOnThePictureZoomsWithinItsLimits() {
		Play.Load();
		// Tripling 64 wide would give 192, so the picture stops at its upper limit of 140 by 105.
		Play.Do("click GalleryButton", "click FotografiasButton", "pinch DraggablePicture 3");
		Assert.Equal(140, Picture().width);
		Assert.Equal(105, Picture().height);
		// Two pinches to a tenth stop at the lower limit of 44 by 33, keeping the same 4:3 shape.
		Play.Do("pinch DraggablePicture 0.1", "pinch DraggablePicture 0.1");
		Assert.Equal(44, Picture().width);
		Assert.Equal(33, Picture().height);
		Play.Do("pinch DraggablePicture 2");
		// Doubling from 44 must land strictly between the two limits.
		Assert.InRange(Picture().width, 45, 139);
	}

	[Fact]
	public void PinchOffThePictureChangesNothingAndDragWaitsForTheFingers() {
		Play.Load();
		// A pinch on another control leaves the picture at 64 wide.
		Play.Do("click GalleryButton", "click FotografiasButton", "pinch CreditsButton 3");
		Assert.Equal(64, Picture().width);
		UIDragObject drag = Play.Find("DraggablePicture").GetComponent<UIDragObject>();
		// Two resting touches disable dragging for that frame; once the touches are gone, the next
		// frame enables it again.
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary }, new Touch { fingerId = 1, phase = TouchPhase.Stationary } };
		Engine.Frame();
		Assert.False(drag.enabled);
		Input.touches = new Touch[0];
		Engine.Frame();
		Assert.True(drag.enabled);
	}

	[Fact]
	public void VideosShowNameDescriptionLinkAndTheLinkOpensTheAddress() {
		Play.Load();
		Play.Do("click GalleryButton", "click VideosButton", "wait 0.05");
		Assert.Equal("[0099CC]EL ALARDE[-]", Play.Text("Title"));
		// The description carries NGUI colour and url markup around the link text.
		Assert.Equal("El desfile de las fiestas de junio.\n\n[url=http://video.example/alarde][ff0000]VER EL VIDEO[-][/url] ", Play.Text("InfoText"));
		Assert.Equal("1/2", Play.Text("Counter"));
		StringWriter output = new StringWriter();
		// The stub's OpenURL only prints the address, so standard output is captured around the
		// click and restored afterwards.
		System.Console.SetOut(output);
		Play.Do("click InfoText");
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("OpenURL: http://video.example/alarde", output.ToString());
		// With two videos, Next from the second wraps to 1/2 and Previous from the first wraps to
		// 2/2.
		Play.Do("click NextButton", "wait 0.05");
		Assert.Equal("[0099CC]LA BAHÍA[-]", Play.Text("Title"));
		Play.Do("click NextButton", "wait 0.05");
		Assert.Equal("1/2", Play.Text("Counter"));
		Play.Do("click PreviousButton", "wait 0.05");
		Assert.Equal("2/2", Play.Text("Counter"));
	}
}
