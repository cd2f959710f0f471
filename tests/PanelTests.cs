/*
 * Checks the info panel and its surrounding controls. The tests cover language cycling with live
 * refresh, music mute, paged history that wraps both ways, the how-to-get-there text, and the
 * delayed appearance of the counter and paging buttons. They also cover the help windows, the
 * resize handle and scroll-bar thresholds, an auto-anchor offset and the toggling of the top-level
 * panels.
 */
using UnityEngine;
using Xunit;

public class PanelTests {
	[Fact]
	public void LanguageButtonCyclesThreeLanguagesAndRefreshesThePanel() {
		Play.Load();
		// The languages cycle Castellano, Euskara, English and back to Castellano, and the already
		// open points panel is re-localised at once.
		Play.Do("click MapButton", "click PuntosButton", "click LanguageButton", "click LanguageChangeButton");
		Assert.Equal("Euskara", Play.Text("LanguageLabel"));
		Assert.Equal("[0099CC]UDALETXEA[-]", Play.Text("Title"));
		Assert.Equal("XVIII. mendeko eraikin barrokoa plaza nagusian.", Play.Text("InfoText"));
		Play.Do("click LanguageChangeButton");
		Assert.Equal("English", Localization.language);
		Play.Do("click LanguageChangeButton");
		Assert.Equal("Castellano", Play.Text("LanguageLabel"));
		Assert.Equal("Ayuntamiento", Localization.Get("titulo_ayuntamiento"));
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesTheMusic() {
		Play.Load();
		// The music button sits in the language panel; it toggles mute on the main camera's audio
		// and swaps the button sprite to match.
		Play.Do("click LanguageButton", "click MusicButton");
		Assert.True(Camera.main.audio.mute);
		Assert.Equal("hud_sonido_no", Play.Find("MusicButton").GetComponent<UISprite>().spriteName);
		Play.Do("click MusicButton");
		Assert.False(Camera.main.audio.mute);
		Assert.Equal("hud_sonido_si", Play.Find("MusicButton").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void HistoryPagesCountAndWrapBothWays() {
		Play.Load();
		Play.Do("click MapButton", "click HistoriaButton", "wait 0.1");
		Assert.Equal("[0099CC]LOS ORÍGENES[-]", Play.Text("Title"));
		Assert.Equal("1/2", Play.Text("Counter"));
		Play.Do("click NextButton", "wait 0.05", "click NextButton", "wait 0.05");
		// With two pages, two Next clicks return to 1/2, and Previous from 1/2 wraps to 2/2.
		Assert.Equal("1/2", Play.Text("Counter"));
		Play.Do("click PreviousButton");
		Assert.Equal("2/2", Play.Text("Counter"));
		Assert.Equal("El ferrocarril trajo la industria en el siglo XIX.", Play.Text("InfoText"));
	}

	[Fact]
	public void HowToGetThereShowsItsTextAlone() {
		Play.Load();
		Play.Do("click MapButton", "click ComoLlegarButton", "wait 0.1");
		Assert.Equal(Localization.Get("textocomollegar"), Play.Text("InfoText"));
		// The title is empty but still wrapped in its colour markup; a single text shows no
		// counter and no paging buttons.
		Assert.Equal("[0099CC][-]", Play.Text("Title"));
		Assert.False(Play.Shown("Counter") || Play.Shown("NextButton") || Play.Shown("PreviousButton"));
	}

	[Fact]
	public void ButtonsAndCounterAppearOnlyAfterTheGeometryDelay() {
		Play.Load();
		Play.Do("click MapButton", "click HistoriaButton");
		Assert.False(Play.Shown("Counter") || Play.Shown("NextButton"));
		Play.Do("wait 0.05");
		Assert.True(Play.Shown("Counter") && Play.Shown("NextButton") && Play.Shown("PreviousButton"));
	}

	[Fact]
	public void InformationAndHelpWindowsOpenAndClose() {
		Play.Load();
		Play.Do("click InfoWindowButton");
		Assert.True(Play.Shown("InfoWindow"));
		Play.Do("click InfoWindowClose");
		Assert.False(Play.Shown("InfoWindow"));
		Play.Do("click GalleryButton", "click FotografiasButton", "click HelpButton");
		// The help button opens a different window depending on the gallery section: the photos
		// section opens the images help, and the 3D buildings section opens the plain help.
		Assert.True(Play.Shown("HelpImagesWindow") && !Play.Shown("HelpWindow"));
		Play.Do("click HelpImagesClose", "click Edificios3DButton", "click HelpButton");
		Assert.True(Play.Shown("HelpWindow") && !Play.Shown("HelpImagesWindow"));
		Play.Do("click HelpClose");
		Assert.False(Play.Shown("HelpWindow"));
	}

	[Fact]
	public void ResizeSizesThePanelAndEnablesTheHandleOnlyAbove200() {
		Play.Load();
		UIDragResize handle = ResizePlugin.instance.uidr;
		ResizePlugin.instance.SetSize(201);
		// The width stays at 450 whatever height is asked for.
		Assert.Equal(450, handle.target.width);
		Assert.Equal(201, handle.target.height);
		Play.Do("wait 1");
		Assert.True(handle.enabled && handle.GetComponent<UISprite>().enabled);
		ResizePlugin.instance.SetSize(200);
		// Dropping to 200 disables the handle and its sprite only after between 0.9 and 1 s, so
		// the handle needs a height strictly above 200 and changes with a delay.
		Play.Do("wait 0.9");
		Assert.True(handle.enabled);
		Play.Do("wait 0.1");
		Assert.False(handle.enabled || handle.GetComponent<UISprite>().enabled);
	}

	[Fact]
	public void ScrollBarHidesNearTheMinimumHeight() {
		Play.Load();
		Play.Do("click MapButton", "click PuntosButton");
		Assert.True(Play.Shown("ScrollBar"));
		Play.Do("click PuntosButton", "click HistoriaButton", "click GalleryButton", "click VideosButton");
		// After the sequence of clicks the panel height is 120 and the scroll bar is hidden;
		// setting it to 126 shows the bar again after 0.05 s.
		Assert.Equal(120, ResizePlugin.instance.uidr.target.height);
		Assert.False(Play.Shown("ScrollBar"));
		ResizePlugin.instance.SetSize(126);
		Play.Do("wait 0.05");
		Assert.True(Play.Shown("ScrollBar"));
	}

	[Fact]
	public void AutoAnchorShiftsItsAnchorUp() {
		Play.Load();
		Play.Do("click CreditsButton");
		Vector3 at = Play.Find("CreditsLabel").transform.localPosition;
		Assert.Equal(0, at.x, 3);
		// The credits label ends up raised to a local y of 24 with x unchanged.
		Assert.Equal(24, at.y, 3);
	}

	[Fact]
	public void CreditsLanguageAndGalleryPanelsOpenAndClose() {
		Play.Load();
		foreach (string menu in new[] { "Credits", "Language", "Gallery" }) {
			Play.Do("click " + menu + "Button");
			Assert.True(Play.Shown(menu + "Panel"));
			Play.Do("click " + menu + "Button");
			Assert.False(Play.Shown(menu + "Panel"));
		}
	}
}
