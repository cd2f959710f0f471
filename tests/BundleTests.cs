/*
 * Checks that each manifest line after the // header becomes one image with the tags after | split
 * on commas, that collecting twice adds nothing, and that only tagged images count as the
 * bundle's.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BundleTests {
	[Fact]
	public void ManifestLinesBecomeTaggedImages() {
		LoadedBundle lb = new LoadedBundle { images = new List<ImageInfo>() };
		lb.bundleAssets = new TextAsset { text = "// cabecera\nfoto1.png|imagen,libro\nportada.png\nfoto2.png|imagen\n" };
		lb.CollectAssetsInformation();
		lb.CollectAssetsInformation();
		Assert.Equal(new[] { "foto1", "portada", "foto2" }, lb.images.Select(i => i.name));
		Assert.Empty(lb.images[1].tags);
		Assert.Equal(new[] { "foto1", "foto2" }, lb.GetImagesOfBundle().Select(i => i.name));
	}
}
