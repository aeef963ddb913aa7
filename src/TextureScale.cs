using UnityEngine;

public class TextureScale
{
	/// <summary>
	/// Scales the texture in place by nearest-point sampling: each new pixel takes the colour of
	/// the source pixel at the same relative position.
	/// </summary>
	public static void Point (Texture2D texture, int newWidth, int newHeight)
	{
		Color[] source = texture.GetPixels ();
		int width = texture.width;
		int height = texture.height;
		Color[] scaled = new Color[newWidth * newHeight];
		for (int y = 0; y < newHeight; y++) {
			int sourceRow = y * height / newHeight * width;
			for (int x = 0; x < newWidth; x++) {
				scaled [y * newWidth + x] = source [sourceRow + x * width / newWidth];
			}
		}
		texture.Resize (newWidth, newHeight);
		texture.SetPixels (scaled);
		texture.Apply ();
	}
}
