/*
 * Checks the bundle download path end to end against a local BundleServer. It covers a finished
 * download (file saved, PlayerPrefs key set, images read), a cancel part way, failures from a 404
 * and a closed port, and bundles already on disk at start. It also checks the manager's queries
 * for images, tags and textures, and removing bundles from the cache. Tests run one at a time, as
 * the assembly attribute requires, because Play, PlayerPrefs and the servers share static state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DownloadTests {
	/// <summary>
	/// Where a bundle is expected once saved: android_&lt;name&gt;.unity3d in the persistent data
	/// folder.
	/// </summary>
	static string BundleFile(string name) {
		return Path.Combine(Application.persistentDataPath, "android_" + name + ".unity3d");
	}

	/// <summary>
	/// Sets the point's key to 0 after the load, since loading resets keys to match the bundles on
	/// disk. It then opens the download window of the first point.
	/// </summary>
	static void OpenDownloadOfFirstPoint(string url) {
		Scenes.bundleUrl = url;
		Play.Load();
		PlayerPrefs.SetInt("0", 0);
		Play.Do("click MapButton", "click PuntosButton", "wait 0.05", "click DownloadPointButton");
	}

	[Fact]
	public void DownloadFetchesSavesMarksAndLoadsTheBundle() {
		using (BundleServer server = new BundleServer()) {
			OpenDownloadOfFirstPoint(server.url);
			UITexture image = Play.Find("DownloadImage").GetComponent<UITexture>();
			Assert.Equal("mapa_ayuntamiento", image.mainTexture.name);
			// The window shows the point's map texture scaled to 120 wide, with the bundle's size
			// and name.
			Assert.Equal(120, image.width);
			Assert.Equal("(1.5 MB)", Play.Text("DownloadWeight"));
			Assert.Equal("Ayuntamiento", Play.Text("DownloadName"));
			Play.Do("click DownloadButton");
			// Straight after the click the download is running and the cancel button has replaced
			// the download button.
			Assert.True(MyBundleManager.instance.downloading);
			Assert.True(Play.Shown("CancelDownloadButton") && !Play.Shown("DownloadButton"));
			LoadedBundle lb = MyBundleManager.instance.loadedBundles[0];
			Play.WaitFor(() => lb.isLoaded);
			Assert.True(File.Exists(BundleFile("ayuntamiento")));
			Assert.True(lb.isDownloaded && !MyBundleManager.instance.downloading);
			Assert.Equal(1, PlayerPrefs.GetInt("0"));
			// A finished download opens the loading window and hides the point's download button,
			// since the bundle is now present.
			Assert.True(Play.Shown("LoadingWindow") && Play.Shown("CloseLoadingButton"));
			Assert.False(Play.Shown("DownloadPointButton"));
			// The ayuntamiento manifest yields seven images.
			Assert.Equal(7, lb.images.Count);
			// The debug console keeps each step as a paragraph, including the full bundle URL and
			// the saved message.
			List<string> steps = DebugManager.instance.debugList.paragraphs;
			Assert.Contains("In DownloadBundle,url:" + server.url + "android_ayuntamiento.unity3d", steps);
			Assert.Contains("ha sido descargado el asset bundle android_ayuntamiento", steps);
			Play.Do("click CloseLoadingButton");
			Assert.False(Play.Shown("LoadingWindow") || Play.Shown("DownloadWindow"));
		}
	}

	[Fact]
	public void CancelStopsTheDownloadWritesNothingAndShowsTheMessage() {
		// A held server sends half the file and waits, so after 0.3 s both bars read 0.5, compared
		// to one decimal place.
		using (BundleServer server = new BundleServer(hold: true)) {
			OpenDownloadOfFirstPoint(server.url);
			Play.Do("click DownloadButton", "wait 0.3");
			Assert.Equal(0.5f, Play.Find("ProgressBar").GetComponent<UISlider>().value, 1);
			Assert.Equal(0.5f, Play.Find("MiniProgressBar").GetComponent<UISlider>().value, 1);
			Play.Do("click CancelDownloadButton");
			// The server is released only after the cancel, so a bundle file found afterwards
			// could only come from the cancelled fetch.
			server.release.Set();
			Play.Do("wait 0.3");
			Assert.True(Play.Shown("MessageWindow"));
			Assert.False(MyBundleManager.instance.downloading || Play.Shown("ProgressBar"));
			Assert.False(File.Exists(BundleFile("ayuntamiento")));
		}
	}

	[Fact]
	public void FailedDownloadIsLoggedAndWritesNothing() {
		using (BundleServer server = new BundleServer()) {
			// Two failures: the server's 404 for a /missing/ path, and port 9 on loopback, where
			// no server of these tests listens.
			foreach (string url in new[] { server.url + "missing/", "http://127.0.0.1:9/" }) {
				OpenDownloadOfFirstPoint(url);
				Play.Do("click DownloadButton");
				Play.WaitFor(() => DebugManager.instance.debugList.paragraphs.Any(p => p.StartsWith("ERROR")));
				// The extra 0.1 s gives any late file write or loading window time to appear
				// before the checks.
				Play.Do("wait 0.1");
				Assert.Contains(DebugManager.instance.debugList.paragraphs, p => p.StartsWith("ERROR"));
				Assert.False(File.Exists(BundleFile("ayuntamiento")) || Play.Shown("LoadingWindow"));
			}
		}
	}

	[Fact]
	public void BundlesOnDiskLoadAtStartAndStaleKeysAreReset() {
		// Runs before the scene starts: puente's file is on disk, and key 1 claims a bundle that
		// is not.
		Play.Load(prepare: dir => {
			BundleServer.Copy("puente", dir);
			PlayerPrefs.SetInt("1", 1);
		});
		// Entry 2 is puente: it loads from disk with four images, its key becomes 1, and the stale
		// key 1 is reset to 0.
		LoadedBundle lb = MyBundleManager.instance.loadedBundles[2];
		Play.WaitFor(() => lb.isLoaded);
		Assert.True(lb.isDownloaded && lb.isLoaded);
		Assert.Equal(4, lb.images.Count);
		Assert.Equal(1, PlayerPrefs.GetInt("2"));
		Assert.Equal(0, PlayerPrefs.GetInt("1"));
	}

	[Fact]
	public void BundleQueriesFindImagesTagsAndTextures() {
		Play.Load(prepare: dir => BundleServer.Copy("ayuntamiento", dir));
		MyBundleManager m = MyBundleManager.instance;
		Play.WaitFor(() => m.loadedBundles[0].isLoaded);
		Assert.Equal(new[] { "portada", "pagina1", "pagina2" }, m.GetImagesByTags(new List<string> { "libro" }).Select(i => i.name));
		Assert.Equal(new[] { "imagen", "libro" }, m.GetAllTags());
		// iglesia_1 resolves to a 64-wide texture although its bundle was never loaded.
		Assert.Equal(640, m.GetTextureByName("ayuntamiento_3").width);
		Assert.Equal(64, m.GetTextureByName("iglesia_1").width);
		Assert.Null(m.GetTextureByName("nada"));
		Assert.Equal(640, m.GetTextureOfPackage(0, 0).width);
		// Package 0 has seven images, indices 0 to 6, so index 7 gives null.
		Assert.Null(m.GetTextureOfPackage(0, 7));
		Assert.Equal(256, ((Texture)m.GetAsset(0, "portada")).width);
		// A name that package 0 lacks, like puente_1, still resolves to the 64-wide texture
		// available without a bundle.
		Assert.Equal(64, ((Texture)m.GetAsset(0, "puente_1")).width);
		Assert.Equal(64, ((Texture)m.GetAsset(1, "iglesia_1")).width);
		Assert.Equal("pagina2", m.loadedBundles[0].GetTextureForBookPage(1).name);
		// Removing a package deletes its file, clears both flags and leaves page textures null.
		m.RemovePackageFromCache(0);
		Assert.False(File.Exists(BundleFile("ayuntamiento")) || m.loadedBundles[0].isDownloaded || m.loadedBundles[0].isLoaded);
		Assert.Null(m.loadedBundles[0].GetTextureForBookPage(1));
		BundleServer.Copy("ayuntamiento", Application.persistentDataPath);
		// The reload can only succeed because removal unloaded the bundle: the AssetBundle stub
		// refuses a second load from the same source while the first is open.
		m.LoadPackage(m.loadedBundles[0]);
		Play.WaitFor(() => m.loadedBundles[0].isLoaded);
		Assert.Equal(640, m.GetTextureByName("ayuntamiento_3").width);
		BundleServer.Copy("iglesia", Application.persistentDataPath);
		// The iglesia file is copied by hand and flagged as downloaded, so
		// RemoveAllBundlesFromCache must delete it.
		m.loadedBundles[1].isDownloaded = true;
		m.RemoveAllBundlesFromCache();
		Assert.False(File.Exists(BundleFile("iglesia")) || m.loadedBundles[1].isDownloaded);
	}

	[Fact]
	public void DebugButtonTogglesTheConsoleAndClosingClearsIt() {
		Play.Load();
		Play.Do("click DebugButton");
		Assert.True(Play.Shown("DebugWindow"));
		// The console opens with one paragraph, and closing it empties the list.
		Assert.Equal("Start DebugManager", Play.Text("DebugList"));
		Play.Do("click DebugButton");
		Assert.False(Play.Shown("DebugWindow"));
		Assert.Empty(DebugManager.instance.debugList.paragraphs);
	}
}
