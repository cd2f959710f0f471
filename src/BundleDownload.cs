/*
 * Downloads one asset bundle with WWW, mirrors its progress on two NGUI sliders held by
 * MyBundleManager, and writes the received bytes to a file under MyBundleManager's pathURL. Call
 * InitDownload to set baseURL and bundleName before DownloadBundle runs as a coroutine. Stop
 * disposes the pending request and reports the cancellation to DownloadsHUDManager.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class BundleDownload : MonoBehaviour
{
	public string baseURL;
	public string bundleName;
	/// <summary>
	/// Kept in a field so that Stop can dispose the request while the coroutine is waiting on it.
	/// </summary>
	private WWW download = null; // in progress download

	public void InitDownload(string url, string bundle)
	{
		bundleName = bundle;
		baseURL = url;
	}

	public IEnumerator DownloadBundle()
	{
				// Checks once per frame until Unity's cache system is ready.
				while (!Caching.ready) {
				yield return null;
			}

		UISlider progress = MyBundleManager.instance.progressBar.GetComponent<UISlider> ();
		UISlider miniProgress = MyBundleManager.instance.miniProgressBar.GetComponent<UISlider> ();

		NGUITools.SetActive(MyBundleManager.instance.progressBar, true);
		NGUITools.SetActive(MyBundleManager.instance.miniProgressBar, true);

		// The two parts are joined with no separator, so baseURL must end with one.
		string url = baseURL+bundleName;
		Debug.Log (url);
		
		DebugManager.instance.Insert("In DownloadBundle,url:"+url);
		download = new WWW(url);
		using (download) {
			while(!download.isDone) {
				progress.value = download.progress;
				miniProgress.value = download.progress;
				yield return null;
			}
			
			if(download.error != null) {
				DebugManager.instance.Insert("ERROR "+download.error);
				// Throwing ends the coroutine, so no file is written.
				throw new System.Exception("AssetBundle - WWW download:" + download.error);
			}

				DebugManager.instance.Insert( "Start loading downloaded package ");
			

			// Only the text before the first dot is used, in the log below: "city.unity3d" gives
			// "city".
			string[] bundleSeparate = bundleName.Split('.');
			string cachedAssetBundle = MyBundleManager.instance.pathURL + bundleName;
			DebugManager.instance.Insert("In DownloadBundle,cachedAssetBundle before write:"+cachedAssetBundle);
			// FileMode.Create replaces any earlier file with the same name.
			using(FileStream cache = new FileStream(cachedAssetBundle, FileMode.Create)){
				cache.Write(download.bytes, 0, download.bytes.Length);
				cache.Close();
			}
			DebugManager.instance.Insert("In DownloadBundle,cachedAssetBundle after write:"+cachedAssetBundle);
			DebugManager.instance.Insert("ha sido descargado el asset bundle "+bundleSeparate[0]);

			download.Dispose();
		}
			
		
		} 



	public void Stop()
	{
		if(download!=null){
			download.Dispose();
		}
		StopCoroutine("DownloadBundle");
		DownloadsHUDManager.instance.DownloadCancelledSuccesfully();
	}
}
