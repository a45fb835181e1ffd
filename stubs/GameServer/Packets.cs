// Stand-in game server: the packet format of src/CGE.cs and src/sgeControler.cs, from the server's side. It reads
// what the client's CGE writes (a bool is tag 01 and a value byte) and writes what the client's SGE reads (a bool is
// tag 00 or 01 alone; integers tag 04, floats 05, longs 06, strings 0B, lists 0C, Vector3 0D in hundredths).
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace GameServer
{
	/// <summary>A position sent to the client as tag 0D (x and z unsigned, y signed, in hundredths).</summary>
	public struct Vec3
	{
		public float X, Y, Z;

		public Vec3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	public static class Packets
	{
		/// <summary>One frame: int16 PID and int32 body length, big-endian, then the body.</summary>
		public static byte[] Frame(PID pid, ArrayList values)
		{
			byte[] body = Encode(values);
			MemoryStream m = new MemoryStream();
			WriteBE(m, BitConverter.GetBytes((short)pid));
			WriteBE(m, BitConverter.GetBytes(body.Length));
			m.Write(body, 0, body.Length);
			return m.ToArray();
		}

		public static byte[] Encode(ArrayList values)
		{
			MemoryStream m = new MemoryStream();
			foreach (object v in values)
				Write(m, v);
			return m.ToArray();
		}

		static void Write(MemoryStream m, object v)
		{
			if (v is bool) {
				m.WriteByte((bool)v ? (byte)1 : (byte)0);
			} else if (v is int || v is short) {
				m.WriteByte(4);
				WriteBE(m, BitConverter.GetBytes(Convert.ToInt32(v)));
			} else if (v is float) {
				m.WriteByte(5);
				WriteBE(m, BitConverter.GetBytes((float)v));
			} else if (v is long) {
				m.WriteByte(6);
				WriteBE(m, BitConverter.GetBytes((long)v));
			} else if (v is string) {
				byte[] s = Encoding.UTF8.GetBytes((string)v);
				m.WriteByte(11);
				WriteBE(m, BitConverter.GetBytes((short)s.Length));
				m.Write(s, 0, s.Length);
			} else if (v is ArrayList) {
				byte[] inner = Encode((ArrayList)v);
				m.WriteByte(12);
				WriteBE(m, BitConverter.GetBytes(inner.Length));
				m.Write(inner, 0, inner.Length);
			} else if (v is Vec3) {
				Vec3 p = (Vec3)v;
				m.WriteByte(13);
				WriteBE(m, BitConverter.GetBytes(Unsigned(p.Z)));
				WriteBE(m, BitConverter.GetBytes((short)Math.Round(p.Y * 100)));
				WriteBE(m, BitConverter.GetBytes(Unsigned(p.X)));
			} else {
				throw new ArgumentException("Cannot send a " + (v == null ? "null" : v.GetType().Name));
			}
		}

		/// <summary>The client reads a negative short s as (32767 + |s|) / 100, so values up to 655.35 fit.</summary>
		static short Unsigned(float v)
		{
			int n = (int)Math.Round(v * 100);
			return (short)(n <= 32767 ? n : -(n - 32767));
		}

		static void WriteBE(Stream s, byte[] b)
		{
			if (BitConverter.IsLittleEndian)
				Array.Reverse(b);
			s.Write(b, 0, b.Length);
		}

		/// <summary>Decodes a body the client wrote: tags 01 bool (+ value byte), 02 byte, 03 short, 04 int, 05 float,
		/// 06 long, 07 double, 0B string, 0C list.</summary>
		public static ArrayList Decode(byte[] b, int start, int end)
		{
			ArrayList values = new ArrayList();
			int i = start;
			while (i < end) {
				byte tag = b[i++];
				switch (tag) {
				case 1: values.Add(b[i++] != 0); break;
				case 2: values.Add((int)b[i++]); break;
				case 3: values.Add((int)BitConverter.ToInt16(BE(b, i, 2), 0)); i += 2; break;
				case 4: values.Add(BitConverter.ToInt32(BE(b, i, 4), 0)); i += 4; break;
				case 5: values.Add(BitConverter.ToSingle(BE(b, i, 4), 0)); i += 4; break;
				case 6: values.Add(BitConverter.ToInt64(BE(b, i, 8), 0)); i += 8; break;
				case 7: values.Add(BitConverter.ToDouble(BE(b, i, 8), 0)); i += 8; break;
				case 11: {
					int len = BitConverter.ToInt16(BE(b, i, 2), 0);
					i += 2;
					values.Add(Encoding.UTF8.GetString(b, i, len));
					i += len;
					break;
				}
				case 12: {
					int len = BitConverter.ToInt32(BE(b, i, 4), 0);
					i += 4;
					values.Add(Decode(b, i, i + len));
					i += len;
					break;
				}
				default:
					throw new InvalidDataException("Unknown tag " + tag);
				}
			}
			return values;
		}

		static byte[] BE(byte[] b, int at, int count)
		{
			byte[] r = new byte[count];
			Array.Copy(b, at, r, 0, count);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(r);
			return r;
		}
	}
}
