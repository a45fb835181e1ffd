// Stand-in for UnityEngine.Renderer (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		// Replaced, never changed in place, so a clone made by Instantiate does not share later changes.
		private Material[] shared = new Material[0];
		private Dictionary<int, object> block;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get { return shared.Length > 0 ? shared[0] : null; }
			set
			{
				Material[] next = shared.Length > 0 ? (Material[])shared.Clone() : new Material[1];
				next[0] = value;
				shared = next;
			}
		}

		// Reading material or materials gives this renderer its own copy of each shared material, made once.
		public Material material
		{
			get { return shared.Length > 0 ? Instance(0) : null; }
		}

		public Material[] materials
		{
			get
			{
				for (int i = 0; i < shared.Length; i++)
				{
					Instance(i);
				}
				return (Material[])shared.Clone();
			}
			set { shared = (Material[])value.Clone(); }
		}

		public void GetPropertyBlock(MaterialPropertyBlock properties)
		{
			properties.values = block != null ? new Dictionary<int, object>(block) : new Dictionary<int, object>();
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			block = new Dictionary<int, object>(properties.values);
		}

		private Material Instance(int i)
		{
			Material m = shared[i];
			if (m == null || m.owner == this) return m;
			Material copy = new Material(m);
			copy.name = m.name + " (Instance)";
			copy.owner = this;
			Material[] next = (Material[])shared.Clone();
			next[i] = copy;
			shared = next;
			return copy;
		}
	}
}
