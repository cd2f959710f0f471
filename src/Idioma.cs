/*
 * Serializable language entry pairing display text and a sprite name with a text asset.
 */
using UnityEngine;

[System.Serializable]
public class Idioma {
	public string idioma;
	public string languageText;
	public string spriteName;
	public TextAsset textAsset;
}
