// Stand-in for the Unity engine (not served by any registry): resources, textures and sprites with
// real pixels, renderers, recorded audio (there is no sound device) and PlayerPrefs kept in a file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();

		/// <summary>Host call: an asset under a path; a GameObject becomes a prefab, out of the scene.</summary>
		public static void Add (string path, Object asset)
		{
			if (asset is GameObject prefab) {
				Engine.Remove (Engine.Tree (prefab, true).ToList ());
			}
			assets [path] = asset;
		}

		public static Object Load (string path)
		{
			return assets.TryGetValue (path, out Object asset) ? asset : null;
		}

		public static Object Load (string path, Type type)
		{
			Object asset = Load (path);
			return type.IsInstanceOfType (asset) ? asset : null;
		}
	}

	public enum TextureFormat
	{
		RGBA32
	}

	public class Texture2D : Object
	{
		Color[] pixels;

		public int width { get; private set; }

		public int height { get; private set; }

		internal override bool Gone { get { return pixels == null; } }

		internal override void Release ()
		{
			pixels = null;
		}

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true)
		{
		}

		/// <summary>
		/// The format and mipChain arguments are ignored in this stub; Unity creates the texture
		/// with that format and, when asked, mipmaps.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipChain)
		{
			Resize (width, height);
		}

		/// <summary>Pixels row by row, row 0 at the bottom.</summary>
		public Color[] GetPixels ()
		{
			return (Color[])pixels.Clone ();
		}

		public Color[] GetPixels (int x, int y, int blockWidth, int blockHeight)
		{
			var block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy (pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public Color32[] GetPixels32 ()
		{
			return pixels.Select (c => (Color32)c).ToArray ();
		}

		public void SetPixels (Color[] colors)
		{
			SetPixels (0, 0, width, height, colors);
		}

		public void SetPixels (int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int row = 0; row < blockHeight; row++) {
				Array.Copy (colors, row * blockWidth, pixels, (y + row) * width + x, blockWidth);
			}
		}

		public void SetPixels32 (Color32[] colors)
		{
			SetPixels (colors.Select (c => (Color)c).ToArray ());
		}

		/// <summary>
		/// Empty in this stub, while Unity's Apply uploads the changed pixels to the GPU; here the
		/// set pixels are used as they are.
		/// </summary>
		public void Apply ()
		{
		}

		/// <summary>The new size; the pixels are then undefined until they are set.</summary>
		public void Resize (int newWidth, int newHeight)
		{
			width = newWidth;
			height = newHeight;
			pixels = new Color[newWidth * newHeight];
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		public Rect textureRect { get; private set; }

		public float pixelsPerUnit { get; private set; }

		/// <summary>
		/// The pivot is ignored in this stub, while Unity's sprite keeps it.
		/// </summary>
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, textureRect = rect, pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color (1, 1, 1);
	}

	public class MeshRenderer : Renderer
	{
	}

	public class CanvasRenderer : Component
	{
		public float alpha { get; private set; } = 1;

		public void SetAlpha (float value)
		{
			alpha = value;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		/// <summary>What was played or stopped on which source, for the host to show.</summary>
		public static readonly List<(AudioSource source, string action, AudioClip clip)> Played = new List<(AudioSource, string, AudioClip)> ();
		public bool loop;
		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			Played.Add ((this, "play", clip));
		}

		public void Stop ()
		{
			isPlaying = false;
			Played.Add ((this, "stop", clip));
		}

		public void PlayOneShot (AudioClip shot)
		{
			Played.Add ((this, "one shot", shot));
		}
	}

	public class PlayerPrefs
	{
		static string filePath = "playerprefs.json";
		static Dictionary<string, string> values;

		/// <summary>Host setting: the file that Save writes and the first use reads back.</summary>
		public static string FilePath {
			get { return filePath; }
			set {
				filePath = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values {
			get {
				return values ??= File.Exists (filePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (filePath)) : new Dictionary<string, string> ();
			}
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static string GetString (string key)
		{
			return Values.TryGetValue (key, out string value) ? value : "";
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
		}

		public static void Save ()
		{
			File.WriteAllText (filePath, JsonSerializer.Serialize (Values));
		}
	}
}
