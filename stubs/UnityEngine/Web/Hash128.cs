// Stand-in for UnityEngine.Hash128 (Unity engine): the members src/ uses, with value equality.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public struct Hash128 : IEquatable<Hash128>
	{
		readonly uint u0;
		readonly uint u1;
		readonly uint u2;
		readonly uint u3;

		public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
		{
			u0 = u32_0;
			u1 = u32_1;
			u2 = u32_2;
			u3 = u32_3;
		}

		/// <summary>All zero is the invalid hash: a bundle request with it is not cached.</summary>
		internal bool isValid { get { return (u0 | u1 | u2 | u3) != 0; } }

		/// <summary>A hash of the text (MD5, as four words).</summary>
		internal static Hash128 Of(string text)
		{
			byte[] b = MD5.HashData(Encoding.UTF8.GetBytes(text));
			return new Hash128(BitConverter.ToUInt32(b, 0), BitConverter.ToUInt32(b, 4), BitConverter.ToUInt32(b, 8), BitConverter.ToUInt32(b, 12));
		}

		public bool Equals(Hash128 other)
		{
			return u0 == other.u0 && u1 == other.u1 && u2 == other.u2 && u3 == other.u3;
		}

		public override bool Equals(object obj)
		{
			return obj is Hash128 && Equals((Hash128)obj);
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(u0, u1, u2, u3);
		}

		public override string ToString()
		{
			return u0.ToString("x8") + u1.ToString("x8") + u2.ToString("x8") + u3.ToString("x8");
		}
	}
}
