// Stand-in for UnityEngine.Resolution (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
		public int refreshRate { get; internal set; }

		/// <summary>As in "1920 x 1080 @ 60Hz".</summary>
		public override string ToString()
		{
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}
}
