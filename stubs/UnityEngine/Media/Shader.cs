// Stand-in for UnityEngine.Shader (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public Shader()
		{
		}

		// Each property name gets its own id, the same every time it is asked for.
		public static int PropertyToID(string name)
		{
			lock (ids)
			{
				int id;
				if (!ids.TryGetValue(name, out id))
				{
					id = ids.Count + 1;
					ids[name] = id;
				}
				return id;
			}
		}
	}
}
