// Stand-in for UnityEngine.Material (Unity engine): the members src/ uses.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Shader shader;
		private Dictionary<string, object> properties = new Dictionary<string, object>();

		// The renderer this material was instanced for by Renderer.material(s), if any.
		internal Renderer owner;

		// A blank placeholder, as an asset bundle gives for missing art.
		public Material()
		{
		}

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
			name = source.name;
		}

		public Color color
		{
			get { object v; return properties.TryGetValue("_Color", out v) ? (Color)v : new Color(1f, 1f, 1f, 1f); }
			set { properties["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { object v; return properties.TryGetValue("_MainTex", out v) ? (Texture)v : null; }
			set { properties["_MainTex"] = value; }
		}

		public Vector2 mainTextureOffset
		{
			get { return TextureVector("_MainTex_Offset", new Vector2(0f, 0f)); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return TextureVector("_MainTex_Scale", new Vector2(1f, 1f)); }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			properties[name + "_Offset"] = value;
		}

		public void SetTextureScale(string name, Vector2 value)
		{
			properties[name + "_Scale"] = value;
		}

		// Without shader sources, the properties a material has are the ones set on it.
		public bool HasProperty(string name)
		{
			return properties.ContainsKey(name);
		}

		public void SetFloat(string name, float value)
		{
			properties[name] = value;
		}

		public void SetColor(string name, Color value)
		{
			properties[name] = value;
		}

		public Color GetColor(string name)
		{
			object v;
			return properties.TryGetValue(name, out v) ? (Color)v : new Color(0f, 0f, 0f, 0f);
		}

		public void SetTexture(string name, Texture value)
		{
			properties[name] = value;
		}

		private Vector2 TextureVector(string key, Vector2 unset)
		{
			object v;
			return properties.TryGetValue(key, out v) ? (Vector2)v : unset;
		}
	}
}
