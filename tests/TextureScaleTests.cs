/*
 * Checks that point scaling stretches a two-pixel texture by repeating each source pixel.
 */
using UnityEngine;
using Xunit;

public class TextureScaleTests
{
	[Fact]
	public void PointTakesTheSourcePixelAtTheSameRelativePosition ()
	{
		Color red = new Color (1, 0, 0), blue = new Color (0, 0, 1);
		Texture2D texture = new Texture2D (2, 1);
		texture.SetPixels (new [] { red, blue });
		TextureScale.Point (texture, 4, 2);
		Assert.Equal ((4, 2), (texture.width, texture.height));
		// Columns 0 and 1 map to the red source pixel and columns 2 and 3 to blue, and both rows
		// repeat the single source row.
		Assert.Equal (new [] { red, red, blue, blue, red, red, blue, blue }, texture.GetPixels ());
	}
}
