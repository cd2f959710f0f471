/*
 * Manages asset bundles stored as files named platform_bundleName.unity3d in the persistent data
 * folder. At start it loads each bundle whose file exists and records that in PlayerPrefs under
 * the bundle's list index. A download runs through a BundleDownload component on a new object;
 * afterwards the bundle is loaded through WWW and its manifest is parsed. Lookup methods search
 * the parsed ImageInfo lists and fall back to Resources/Images when a bundle lacks an asset.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System.IO;

public class MyBundleManager : MonoBehaviour {

	public static MyBundleManager instance;

	public string URL = "http://bundles.example/AssetBundlesTesting/";
	private string filePrefix = "file://";
	public string bundleSubfix = ".unity3d";

	public List<LoadedBundle> loadedBundles;

	public bool loadBundle;
	public bool downloadBundle;

	public string pathURL;

	public int test_bundleIndex = 0;

	private string platform;

	public GameObject progressBar;

	public GameObject miniProgressBar;

	//Booleanos para controlar que se esta descargando algo, solo se puede descargar una cosa a la vez
	public GameObject currentDownloadObject;

	/// <summary>
	/// True while DownloadNewBundle waits on a download; MapManager checks it before offering a new
	/// one.
	/// </summary>
	public bool downloading = false;

	void Awake(){
		if (instance == null) {
			instance = this;
		}
		platform = "android";
		pathURL = Application.persistentDataPath + "/";
	}

	// Use this for initialization
	void Start () {
		StartManual();
	}

	/// <summary>
	/// The counter i advances for every entry, including those with empty names, so PlayerPrefs key
	/// i matches the list index. The value 1 means the file was found, and a stored 1 whose file is
	/// gone is reset to 0.
	/// </summary>
	private void StartManual(){
		int i=0;
		foreach(LoadedBundle lb in loadedBundles){
			if(lb.bundleName!=string.Empty){
				string _p = platform + "_" + lb.bundleName + bundleSubfix;
			
				string _url = pathURL + _p;
				if(File.Exists(_url)){
					lb._isDownloaded = true;
					PlayerPrefs.SetInt(i.ToString(),1);		
					LoadPackage(lb);
				}
				else if(PlayerPrefs.HasKey(i.ToString())){
					int res = PlayerPrefs.GetInt(i.ToString());
					if(res==1){
						PlayerPrefs.SetInt(i.ToString(),0);
					}
				}
			}
				i++;
		}
	}
	
	public void LoadPackage(LoadedBundle lb){
		string _bundleName = platform + "_" + lb.bundleName + bundleSubfix;
		string _url = pathURL + _bundleName;
		StartCoroutine(LoadBundle(_url,lb));
	}

	public IEnumerator LoadBundle(string url, LoadedBundle lb){
		string _url = filePrefix + url;
		
		if(File.Exists(url)){
			WWW load = new WWW(_url);
			using(load){
				yield return load;
				// A load error throws inside the coroutine and ends it before the bundle is marked
				// loaded.
				if (load.error != null)
					throw new System.Exception("AssetBundle - WWW download:" + load.error);
				
				lb._isLoaded = true;
				lb.bundle = load.assetBundle;
				
				// Runs after bundle is set; CollectAssetsInformation parses the manifest only once
				// per LoadedBundle.
				lb.CollectAssetsInformation();
				
				load.Dispose();
			}
			// Lets the downloads HUD close its loading window if it is waiting on this load.
			if(DownloadsHUDManager.instance.waitingLoading){
				DownloadsHUDManager.instance.AllowCloseLoadingWindow();
			}
		}
	}

	/// <summary>
	/// Starts a download only when the bundle file is absent; the download source is the URL field.
	/// </summary>
	public void DownloadPackage(LoadedBundle lb, string url){
		string _bundleName = platform + "_" + lb.bundleName + bundleSubfix;
		string _url = pathURL + _bundleName;
		if(!File.Exists(_url)){
			StartCoroutine(DownloadNewBundle(URL, lb));
		}
	}

	/// <summary>
	/// Keeps the helper object in currentDownloadObject so CancelDownload can stop it. It sets
	/// downloading for as long as the BundleDownload coroutine runs, then marks the bundle
	/// downloaded and loads it.
	/// </summary>
	public IEnumerator DownloadNewBundle(string url, LoadedBundle lb){
		string bundleNameComplete = platform + "_" + lb.bundleName + bundleSubfix;
		
		GameObject _downloadContent = new GameObject();
		currentDownloadObject = _downloadContent;
		_downloadContent.AddComponent<BundleDownload>();
		_downloadContent.GetComponent<BundleDownload>().InitDownload(url,bundleNameComplete);
		
		downloading = true;
		yield return _downloadContent.GetComponent<BundleDownload>().StartCoroutine("DownloadBundle");
		downloading = false;

		OnNewPackageDownloaded(lb);
	}

	/// <summary>
	/// Marks the bundle downloaded, shows the loading window and starts loading the file from disk.
	/// </summary>
	public void OnNewPackageDownloaded(LoadedBundle lb){
		lb._isDownloaded = true;
		
		DownloadsHUDManager.instance.ShowLoadingWindow();
		LoadPackage(lb);
	}
	
	/// <summary>
	/// Returns null when idImage is past the end of the bundle's image list; idPackage must be a
	/// valid index.
	/// </summary>
	public Texture GetTextureOfPackage(int idPackage, int idImage){
		if(idImage>(loadedBundles[idPackage].images.Count-1)){
			return null;
		}
		Texture t = GetAsset (idPackage,loadedBundles[idPackage].images [idImage].name) as Texture;
		return t;
	}

	public Object GetAsset(int index, string asset){
		LoadedBundle lb = loadedBundles[index];
		Debug.Log("Images/" + asset);
		// Falls back to project resources when the bundle is not loaded or does not hold the asset.
		if(lb.bundle!=null && lb.bundle.Load(asset)!=null){
			return lb.bundle.Load(asset);
		}
		return Resources.Load("Images/" + asset);
	}
	
	/// <summary>
	/// Concatenates, bundle by bundle, every image carrying at least one requested tag; an empty
	/// tag list yields an empty result.
	/// </summary>
	public List<ImageInfo> GetImagesByTags(List<string> tags){
		List<ImageInfo> imgs = new List<ImageInfo>();
		foreach(LoadedBundle bundle in loadedBundles){
			imgs.AddRange(bundle.images.Where(m => m.TagContains(tags)).ToList<ImageInfo>());
		}
		return imgs;
	}
	
	/// <summary>
	/// Collects tags in first-seen order, skipping those already gathered from earlier images.
	/// </summary>
	public List<string> GetAllTags(){
		List<string> tags = new List<string>();
		foreach(LoadedBundle bundle in loadedBundles){
			foreach(ImageInfo img in bundle.images){
				tags.AddRange(img.tags.Where(m => !tags.Contains(m)).ToList<string>());
			}
		}
		return tags;
	}
	
	/// <summary>
	/// Uses the first image with this exact name in any bundle: it loads from the bundle when the
	/// bundle is loaded and holds the asset, otherwise from Resources/Images. It returns null when
	/// no bundle lists the name.
	/// </summary>
	public Texture GetTextureByName(string img){
		foreach(LoadedBundle bundle in loadedBundles){
			foreach(ImageInfo image in bundle.images){
				if(image.name==img){
					if(bundle._isLoaded && bundle.bundle.Load(img)!=null){
						return (bundle.bundle.Load(img)) as Texture;
					}
					return Resources.Load<Texture>("Images/" + img);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Clears the file's attributes so a read-only file can be deleted. The in-memory state is
	/// reset only when the file existed.
	/// </summary>
	public void RemovePackageFromCache(int idBundle){
		string targetPath = pathURL + platform + "_" + loadedBundles[idBundle].bundleName + bundleSubfix;

		if(File.Exists(targetPath)){
			File.SetAttributes(targetPath,FileAttributes.Normal);
			File.Delete(targetPath);

			loadedBundles[idBundle]._isDownloaded = false;
			// Unloads the bundle too, so that downloading it again can load it.
			if(loadedBundles[idBundle].bundle!=null){
				// Unload(false) frees the bundle but keeps any assets already loaded from it.
				loadedBundles[idBundle].bundle.Unload(false);
				loadedBundles[idBundle].bundle = null;
			}
			loadedBundles[idBundle]._isLoaded = false;
		}
	}

	/// <summary>
	/// Passes each entry's list position to RemovePackageFromCache.
	/// </summary>
	public void RemoveAllBundlesFromCache(){
		int i = 0;
		foreach(LoadedBundle b in loadedBundles){
			RemovePackageFromCache(i);
			i++;
		}
	}

	/// <summary>
	/// Stops every coroutine on this manager, including pending loads, and then the helper's own
	/// download; currentDownloadObject must hold a started download's helper.
	/// </summary>
	public void CancelDownload(){
		downloading = false;
		StopAllCoroutines ();
		currentDownloadObject.GetComponent<BundleDownload>().Stop ();
		
	}

}
