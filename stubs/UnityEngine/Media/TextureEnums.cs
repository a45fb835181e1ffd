// Stand-in for UnityEngine.TextureFormat, TextureWrapMode, FilterMode and RenderTextureFormat (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24,
		RGBA32
	}

	public enum TextureWrapMode
	{
		Repeat,
		Clamp
	}

	public enum FilterMode
	{
		Point,
		Bilinear
	}

	public enum RenderTextureFormat
	{
		ARGB32
	}
}
