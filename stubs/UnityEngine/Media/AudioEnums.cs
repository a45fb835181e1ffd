// Stand-in for UnityEngine.AudioRolloffMode and AudioType (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public enum AudioRolloffMode
	{
		Logarithmic,
		Linear
	}

	public enum AudioType
	{
		OGGVORBIS
	}
}
