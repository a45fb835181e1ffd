// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): the members src/ uses.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		private string state;

		internal AnimatorStateInfo(string state)
		{
			this.state = state;
		}

		public int fullPathHash
		{
			get { return state != null ? state.GetHashCode() : 0; }
		}

		// A state answers to its own name and to a path ending in it ("Layer.State"), either way round.
		public bool IsName(string name)
		{
			if (state == null || name == null) return false;
			return name == state || state.EndsWith("." + name) || name.EndsWith("." + state);
		}

		// No controller data is loaded, so states carry no tags.
		public bool IsTag(string tag)
		{
			return false;
		}
	}
}
