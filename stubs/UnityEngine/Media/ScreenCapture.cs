// Stand-in for UnityEngine.ScreenCapture (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public static class ScreenCapture
	{
		// There is no screen image, so no file is written.
		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("ScreenCapture: no screen to capture, " + filename + " not written");
		}
	}
}
