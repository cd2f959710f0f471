/*
 * Tracks one asset bundle's download and load flags and indexes its contents from a text manifest.
 * CollectAssetsInformation parses bundleAssets into images, which the lookup methods then search.
 * GetTextureForBookPage maps a page index through bookPagesImages to an image name and loads that
 * name from bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;

[System.Serializable]
public class LoadedBundle {
	public string bundleName;
	public AssetBundle bundle;
	public bool isLoaded = false;
	public bool isDownloaded = false;

	[SerializeField]
	public bool _isDownloaded {
		get{ return isDownloaded; }
		set{ this.isDownloaded = value; }
	}

	[SerializeField]
	public bool _isLoaded {
		get{ return isLoaded; }
		set{ this.isLoaded = value; }
	}
	
	public TextAsset bundleAssets;

	public string[] bookPagesImages;
	public List<ImageInfo> images;
	
	public bool imagesCollected = false;

	public List<ImageInfo> GetImagesOfBundle(){
		// Only entries carrying the exact tag "imagen" are returned.
		List<ImageInfo> imgs = images.Where(i => i.tags.Contains("imagen")).ToList<ImageInfo>();
		return imgs;
	}
	
	/// <summary>
	/// Runs at most once per instance because imagesCollected is set before parsing; images must
	/// already be a list.
	/// </summary>
	public void CollectAssetsInformation(){
		if(imagesCollected){
			return;
		}
		imagesCollected = true;
		
		var reader = new StringReader(bundleAssets.text);
		string s;
		while ((s = reader.ReadLine()) != null) {
			if(s.StartsWith("//")){
				continue;
			}
			string[] _tags = new string[]{};
			string _assetName = string.Empty;
			// A line is "file.ext|tag1,tag2" or a bare "file.ext", and the extension is cut off:
			// "map.png|imagen,old" gives name "map" with tags "imagen" and "old", while a bare
			// line gets an empty tag array.
			if(s.Contains("|")){
				string[] arr = s.Split('|');
				string ext = System.IO.Path.GetExtension(arr[0]);
				_assetName = s.Substring(0, arr[0].Length - ext.Length);
				_tags = arr[1].ToString().Split(',');
			}
			else{
				string ext = System.IO.Path.GetExtension(s);
				_assetName = s.Substring(0, s.Length - ext.Length);
			}
			ImageInfo fi = new ImageInfo(_assetName, _tags);
			images.Add(fi);
		}
	}

	public Texture GetTextureForBookPage(int idPage){
		foreach(ImageInfo imgI in images){
			// idPage must be within bookPagesImages; a name not found in images, or a bundle not
			// loaded, returns null.
			if(imgI.name==bookPagesImages[idPage] && bundle!=null){
				return bundle.Load(imgI.name) as Texture;
			}
		}
		return null;
	}
}
