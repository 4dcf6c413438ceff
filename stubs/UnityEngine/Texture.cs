// Stand-in for UnityEngine's Texture, Texture2D, Sprite and Font (the Unity engine is not available here):
// a texture is a blank (clear) pixel array that the scripts can read and write; nothing is uploaded or drawn.
namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D (int width, int height) : this (width, height, TextureFormat.RGBA32, true) { }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap)
		{
			base.width = width;
			base.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// Coordinates outside the texture are always clamped here, whatever wrapMode says, while
		/// Unity repeats them when wrapMode is Repeat.
		/// </summary>
		public Color GetPixel (int x, int y) { return pixels [System.Math.Clamp (y, 0, height - 1) * width + System.Math.Clamp (x, 0, width - 1)]; }
		public void SetPixel (int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels [y * width + x] = color; }
		public Color[] GetPixels () { return (Color[])pixels.Clone (); }
		public void SetPixels (Color[] colors)
		{
			if (colors.Length != pixels.Length) throw new System.ArgumentException ("Texture2D.SetPixels: wrong number of pixels");
			colors.CopyTo (pixels, 0);
		}
		public void Apply () { }
		public void Apply (bool updateMipmaps) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2 (pivot.x * rect.width, pivot.y * rect.height) };
		}
	}

	public class Font : Object { }
}
