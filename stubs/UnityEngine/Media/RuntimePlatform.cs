// Stand-in for UnityEngine.RuntimePlatform (Unity engine): the members src/ uses, and LinuxPlayer, the platform Application reports.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		LinuxPlayer
	}
}
