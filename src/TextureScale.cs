/*
 * Returns a resized copy of a texture by bilinear sampling of the source.
 */
using UnityEngine;
public class TextureScale : MonoBehaviour
{
	static Texture2D Scale(Texture2D source, int targetWidth, int targetHeight)
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
		Color[] rpixels = result.GetPixels(0);
		// This reduces to 1/targetWidth; with width 4, the columns sample u = 0, 0.25, 0.5, 0.75.
		float incX = (1.0f / source.width) * ((float)source.width / targetWidth);
		float incY = (1.0f / source.height) * ((float)source.height / targetHeight);
		for(int px=0; px<rpixels.Length; px++)
			rpixels[px] = source.GetPixelBilinear(incX*(px%targetWidth), incY*Mathf.Floor(px/targetWidth));
		result.SetPixels(rpixels, 0);
		result.Apply();
		return result;
	}
}
