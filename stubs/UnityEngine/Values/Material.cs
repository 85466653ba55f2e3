// Stand-in for UnityEngine.Material and UnityEngine.Shader: a named shader plus the colour and texture properties
// the code sets, kept in maps; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		private Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		/// <summary>A copy of source: same name, shader and property values.</summary>
		public Material(Material source)
		{
			if (source != null)
			{
				shader = source.shader;
				name = source.name;
				m_colors = new Dictionary<string, Color>(source.m_colors);
				m_textures = new Dictionary<string, Texture>(source.m_textures);
			}
		}

		public Shader shader { get; set; }

		/// <summary>The "_MainTex" texture property; null until set.</summary>
		public Texture mainTexture
		{
			get
			{
				Texture l_texture;
				return m_textures.TryGetValue("_MainTex", out l_texture) ? l_texture : null;
			}
			set { m_textures["_MainTex"] = value; }
		}

		/// <summary>Sets a colour property by name.</summary>
		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }

		internal override Object CloneAsset()
		{
			Material l_copy = (Material)base.CloneAsset();
			l_copy.m_colors = new Dictionary<string, Color>(m_colors);
			l_copy.m_textures = new Dictionary<string, Texture>(m_textures);
			return l_copy;
		}
	}

	/// <summary>A shader known by name.</summary>
	public class Shader : Object
	{
		private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

		private Shader() { }

		/// <summary>
		/// The shader with that name (the same object for the same name). The stand-in has every shader the code
		/// names; null or an empty name gives null.
		/// </summary>
		public static Shader Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			lock (s_shaders)
			{
				Shader l_shader;
				if (!s_shaders.TryGetValue(name, out l_shader) || l_shader == null)
				{
					l_shader = new Shader();
					l_shader.name = name;
					s_shaders[name] = l_shader;
				}
				return l_shader;
			}
		}
	}
}
