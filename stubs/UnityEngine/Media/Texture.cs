// Stand-in for UnityEngine.Texture (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class Texture : Object
	{
		// Blank pixels, bottom row first, shared by Texture2D, RenderTexture and Graphics.Blit.
		internal Color[] pixels = new Color[0];

		public int width { get; internal set; }
		public int height { get; internal set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }

		public Texture()
		{
		}

		internal void SetSize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		internal Color PixelAt(int x, int y)
		{
			if (width == 0 || height == 0) return new Color(0f, 0f, 0f, 0f);
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			return pixels[y * width + x];
		}
	}
}
