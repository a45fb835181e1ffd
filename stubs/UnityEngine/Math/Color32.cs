// Stand-in for UnityEngine.Color32 (Unity engine): the members src/ uses; components are bytes 0..255.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>Each component clamped to 0..1 and rounded to the nearest of 0..255.</summary>
		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		static byte ToByte(float v)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f);
		}
	}
}
