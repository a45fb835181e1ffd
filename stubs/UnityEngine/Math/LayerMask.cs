// Stand-in for UnityEngine.LayerMask (Unity engine): the members src/ uses; bit n is layer n.
namespace UnityEngine
{
	public struct LayerMask
	{
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask m;
			m.mask = intVal;
			return m;
		}
	}
}
