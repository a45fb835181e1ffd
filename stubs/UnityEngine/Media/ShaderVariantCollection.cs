// Stand-in for UnityEngine.ShaderVariantCollection (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public class ShaderVariantCollection : Object
	{
		public ShaderVariantCollection()
		{
		}

		public bool isWarmedUp { get; private set; }

		public void WarmUp()
		{
			isWarmedUp = true;
		}
	}
}
