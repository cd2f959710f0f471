/*
 * Checks startup and the top-level menus. The Logo scene hands over to the main scene after about
 * one second and is then gone, and menu buttons open, highlight, close and reset their panels.
 * Next advances the index of the open submenu.
 */
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void SplashLoadsMainSceneAfterOneSecond() {
		Play.Load("Logo");
		Play.Do("wait 0.9");
		Assert.Null(Play.Find("MenusManager"));
		Play.Do("wait 0.2");
		Assert.NotNull(Play.Find("MenusManager"));
		Assert.Null(Play.Find("Logo"));
	}

	[Fact]
	public void MenusOpenCloseAndNextReachesTheOpenOne() {
		Play.Load();
		Play.Do("click MapButton", "click PuntosButton");
		Assert.True(Play.Shown("MapPanel") && Play.Shown("InfoPanel"));
		Assert.Equal(MenusManager.instance.selectedColor, Play.Find("MapButton").transform.FindChild("Sprite").GetComponent<UISprite>().color);
		Assert.Equal(MenusManager.instance.selectedSubMenuColor, Play.Find("PuntosButton").transform.FindChild("Sprite").GetComponent<UISprite>().color);
		// Closing the main menu also closes its submenu, un-tints the submenu button and clears
		// the submenu selection.
		Play.Do("click MapButton");
		Assert.False(Play.Shown("MapPanel") || Play.Shown("InfoPanel"));
		Assert.Equal(Color.white, Play.Find("PuntosButton").transform.FindChild("Sprite").GetComponent<UISprite>().color);
		Assert.Equal(MenusManager.subMenuSelections.none, MenusManager.instance.currentSubMenuSelection);
		Play.Do("click GalleryButton", "click VideosButton", "wait 0.1", "click NextButton");
		Assert.Equal(1, Play.Find("Videos").GetComponent<Videos>().index);
		Assert.Equal("2/2", Play.Text("Counter"));
	}
}
