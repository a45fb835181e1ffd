// Stand-in for UnityEngine.RenderTexture (Unity engine): the members src/ uses.
namespace UnityEngine
{
	/// <summary>
	/// Unpooled; depth and format ignored, unlike Unity.
	/// </summary>
	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		internal RenderTexture(int width, int height)
		{
			SetSize(width, height);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture(width, height);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}
	}
}
