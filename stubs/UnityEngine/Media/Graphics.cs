// Stand-in for UnityEngine.Graphics (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public static class Graphics
	{
		// Copies the source's pixels into dest, scaled to dest's size; a null dest is the screen, which draws nothing.
		public static void Blit(Texture source, RenderTexture dest)
		{
			if (source == null || dest == null) return;
			for (int y = 0; y < dest.height; y++)
			{
				for (int x = 0; x < dest.width; x++)
				{
					dest.pixels[y * dest.width + x] = source.PixelAt(x * source.width / dest.width, y * source.height / dest.height);
				}
			}
		}

		// The material's shader is not run: the pixels are copied as they are.
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			Blit(source, dest);
		}
	}
}
