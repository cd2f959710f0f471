/*
 * Browses photos per map point: Next and Previous change the point and reload its image list from
 * its bundle, while NextImage and PreviousImage step through that list. SetCurrentImageIndexes
 * preselects a point and photo for the next Show; otherwise Show starts at the shared gallery
 * index and the first photo. Hide writes the point back to that shared index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fotografias : MonoBehaviour {
    private int indexPunto;
	private int indexFoto;
	public List<ImageInfo> imageInfos;
	public static Fotografias instance;
	public GameObject fondo_imagenes;
	public GameObject buttonsPanel;
    
	public GameObject moreImagesMessage;
	public UILocalize messageLocalize;
	
	public GameObject nextImage_Button;
    public GameObject previousImage_Button;
	public UILabel imageCountLabel;
	public string currentImage = string.Empty;
	
	public Texture fotoNoDisponible;
	
	/// <summary>
	/// When false, the next Show keeps the indexes from SetCurrentImageIndexes; Show sets it true
	/// afterwards, so a preselection applies only once.
	/// </summary>
	public bool resetImage;
	
	void Awake() {
		instance = this;
	}

	public void SetCurrentImageIndexes(int punto, int foto) {
		indexPunto = punto;
		indexFoto = foto;
		resetImage = false;
	}

	public void Show() {
        InformationManager.instance.Show();
        InformationManager.instance.ShowDraggableImage();

        MenusManager.instance.SetBackGround(false);

        NGUITools.SetActive(fondo_imagenes, true);
        NGUITools.SetActive(buttonsPanel, true);

        if (resetImage) {
            indexPunto = InformationManager.instance.galleryIndex;
            indexFoto = 0;
        }

        SetTexture(true);
        resetImage = true;
        ResizePlugin.instance.SetSize(20);

    }
	public void RefreshLabel (){
		// Shows a 1-based counter, e.g. "2/5" for the second of five images.
		imageCountLabel.text = (indexFoto + 1).ToString() + "/" + (imageInfos.Count).ToString();
	}
	
	public void Hide() {
        InformationManager.instance.galleryIndex = indexPunto;
        MenusManager.instance.SetBackGround (true);

		InformationManager.instance.Hide();
		
		InformationManager.instance.HideDraggableImage();
		
		NGUITools.SetActive(fondo_imagenes, false);
		NGUITools.SetActive(buttonsPanel, false);
        InformationManager.instance.SetHelpButton(false);
	}

	public void Next(){
		indexPunto++;
		indexFoto = 0;
		if (indexPunto >= Puntos.instance.listaPuntos.Length) {
			indexPunto = 0;
		}

        SetTexture(true);
	}
	
	public void Previous(){
		indexPunto--;
		indexFoto = 0;
        if (indexPunto < 0) {
			indexPunto = Puntos.instance.listaPuntos.Length - 1;
		}
        SetTexture(true);
	}
	
	public void NextImage(){
        Camera.main.audio.PlayOneShot(MenusManager.instance.click_button_sound, 0.5f);
		indexFoto ++;
		// Wraps within the loaded list: with 4 images, index 3 goes to 0, and PreviousImage takes
		// 0 to 3.
		if (indexFoto >= imageInfos.Count) {
			indexFoto = 0;
		}
		SetTexture (false);
	}

	public void PreviousImage(){
        Camera.main.audio.PlayOneShot(MenusManager.instance.click_button_sound, 0.5f);
		indexFoto --;
		if (indexFoto < 0) {
			indexFoto = imageInfos.Count - 1;
		}
		SetTexture (false);
	}

	/// <summary>
	/// Pass false only when the point is unchanged, since the list from the last load is reused;
	/// the list needs at least one image.
	/// </summary>
	public void SetTexture(bool loadPackage) {
        if (loadPackage) {
            imageInfos = MyBundleManager.instance.loadedBundles[ Puntos.instance.listaPuntos[indexPunto].bundleID ].GetImagesOfBundle();

        }

        // The help button shows only when the point has exactly two images.
        if (imageInfos.Count == 2) {
            NGUITools.SetActive(InformationManager.instance.helpButton, true);
        }
        else {
            NGUITools.SetActive(InformationManager.instance.helpButton, false);
        }
        
        // The first two images show even if the bundle isn't loaded; later ones need a loaded
        // bundle and otherwise show the fotoNoDisponible placeholder.
        if (MyBundleManager.instance.loadedBundles[ Puntos.instance.listaPuntos[indexPunto].bundleID ].isLoaded || indexFoto < 2 ) {
            currentImage = imageInfos[indexFoto].name;
            InformationManager.instance.SetImage(MyBundleManager.instance.GetTextureByName(currentImage));				
        }
        else {
            currentImage = fotoNoDisponible.name;
            InformationManager.instance.SetImage(fotoNoDisponible);
        }
	
		InformationManager.instance.SetText(Localization.Get(Puntos.instance.listaPuntos[indexPunto].titleKey),
                                            Localization.Get(Puntos.instance.listaPuntos[indexPunto].textKey),
                                            true,
                                            indexPunto + 1,
                                            Puntos.instance.listaPuntos.Length);
    	RefreshLabel();
	}
}
