using UnityEngine;

public static class TextureCombiner
{
	/// <summary>
	/// Returns a new texture of the base's size: the base's pixels with each given overlay blended
	/// over them by its alpha, in argument order. Null overlays are skipped.
	/// </summary>
	public static Texture2D CombineCharacterTextures(Texture2D baseTexture, Texture2D helmet, Texture2D armor, Texture2D gloves, Texture2D boots)
	{
		Color[] pixels = baseTexture.GetPixels();

		foreach (Texture2D overlay in new Texture2D[] { helmet, armor, gloves, boots })
		{
			if (overlay==null)
				continue;

			Color[] overlayPixels = overlay.GetPixels();
			for (int i = 0; i < pixels.Length; i++)
			{
				Color under = pixels[i];
				pixels[i] = Color.Lerp(under, overlayPixels[i], overlayPixels[i].a);
				pixels[i].a = overlayPixels[i].a + under.a * (1f - overlayPixels[i].a);
			}
		}

		Texture2D combinedTexture = new Texture2D(baseTexture.width, baseTexture.height);
		combinedTexture.SetPixels(pixels);
		combinedTexture.Apply();
		return combinedTexture;
	}
}
