// Stand-in for UnityEngine.Texture2D (Unity engine): the members src/ uses.
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Pixels live only in memory, so Apply does nothing here where Unity uploads them to the GPU,
	/// and the mipChain argument is ignored.
	/// </summary>
	public class Texture2D : Texture
	{
		private TextureFormat format = TextureFormat.RGBA32;

		// A blank placeholder, as an asset bundle gives for missing art.
		public Texture2D()
		{
		}

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.format = format;
			SetSize(width, height);
		}

		public void Apply()
		{
		}

		public void Apply(bool updateMipmaps, bool makeNoLongerReadable)
		{
		}

		/// <summary>
		/// Out-of-range coordinates always clamp here, whatever wrapMode is, while Unity clamps or
		/// repeats by the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y)
		{
			return PixelAt(x, y);
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					block[j * blockWidth + i] = PixelAt(x + i, y + j);
				}
			}
			return block;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			pixels[y * width + x] = Stored(color);
		}

		public void SetPixels(Color[] colors)
		{
			for (int i = 0; i < pixels.Length && i < colors.Length; i++)
			{
				pixels[i] = Stored(colors[i]);
			}
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
			ReadPixels(source, destX, destY, true);
		}

		// Reads from the active render texture; with none active it reads the screen, which draws nothing.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			RenderTexture from = RenderTexture.active;
			int sx = (int)source.x;
			int sy = (int)source.y;
			int w = (int)source.width;
			int h = (int)source.height;
			for (int j = 0; j < h; j++)
			{
				for (int i = 0; i < w; i++)
				{
					Color c = from != null ? from.PixelAt(sx + i, sy + j) : new Color(0f, 0f, 0f, 1f);
					SetPixel(destX + i, destY + j, c);
				}
			}
		}

		public byte[] EncodeToPNG()
		{
			byte[] raw = new byte[height * (1 + width * 4)];
			int p = 0;
			// PNG rows run top to bottom; the pixel store runs bottom to top.
			for (int y = height - 1; y >= 0; y--)
			{
				raw[p++] = 0;
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw[p++] = ToByte(c.r);
					raw[p++] = ToByte(c.g);
					raw[p++] = ToByte(c.b);
					raw[p++] = ToByte(c.a);
				}
			}

			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			WriteInt(header, 0, width);
			WriteInt(header, 4, height);
			header[8] = 8;
			header[9] = 6;
			WriteChunk(png, "IHDR", header);
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
			{
				z.Write(raw, 0, raw.Length);
			}
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private Color Stored(Color c)
		{
			// RGB24 keeps no alpha.
			return format == TextureFormat.RGB24 ? new Color(c.r, c.g, c.b, 1f) : c;
		}

		private static byte ToByte(float v)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f);
		}

		private static void WriteInt(byte[] buffer, int at, int value)
		{
			buffer[at] = (byte)(value >> 24);
			buffer[at + 1] = (byte)(value >> 16);
			buffer[at + 2] = (byte)(value >> 8);
			buffer[at + 3] = (byte)value;
		}

		private static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] chunk = new byte[data.Length + 12];
			WriteInt(chunk, 0, data.Length);
			for (int i = 0; i < 4; i++) chunk[4 + i] = (byte)type[i];
			System.Array.Copy(data, 0, chunk, 8, data.Length);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < data.Length + 8; i++)
			{
				crc ^= chunk[i];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			WriteInt(chunk, data.Length + 8, (int)~crc);
			png.Write(chunk, 0, chunk.Length);
		}
	}
}
