// Stand-in for UnityEngine.SystemInfo (Unity engine): the members src/ uses.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		// Stable for this machine: a hash of its name.
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}

		public static string operatingSystem
		{
			get { return Environment.OSVersion.VersionString; }
		}
	}
}
