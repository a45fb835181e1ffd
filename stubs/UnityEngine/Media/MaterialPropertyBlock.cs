// Stand-in for UnityEngine.MaterialPropertyBlock (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
		internal Dictionary<int, object> values = new Dictionary<int, object>();

		public void Clear()
		{
			values.Clear();
		}

		public void SetColor(int nameID, Color value)
		{
			values[nameID] = value;
		}

		public void SetFloat(int nameID, float value)
		{
			values[nameID] = value;
		}
	}
}
