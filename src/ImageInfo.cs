/*
 * Stores an asset name with its tags; TagContains reports whether any requested tag appears among
 * them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class ImageInfo {
	public string name;
	public string[] tags;

	public ImageInfo(string n, string[] _tags){
		name = n;
		tags = _tags;
	}

	/// <summary>
	/// The parameter hides the field, so the loop walks the requested tags and checks each against
	/// this.tags; an empty request returns false.
	/// </summary>
	public bool TagContains(List<string> tags){
		foreach (string t in tags) {
			if(this.tags.Contains(t)){
				return true;
			}
		}
		return false;
	}
}
