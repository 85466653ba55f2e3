// Stand-in for UnityEngine.Renderer, MeshRenderer and SkinnedMeshRenderer: holders for the material and mesh the
// code uses; nothing is drawn.
namespace UnityEngine
{
	/// <summary>Draws its GameObject with its material (here: only keeps it).</summary>
	public class Renderer : Component
	{
		private Material m_material;
		/// <summary>True once m_material is this renderer's own copy (Unity copies on first .material).</summary>
		private bool m_ownsMaterial;

		/// <summary>
		/// This renderer's own material: a copy of the one it shares with others, made on first access as in Unity
		/// (so changes here reach no other renderer). A renderer without one gets a fresh material.
		/// </summary>
		public Material material
		{
			get
			{
				if (m_material == null)
				{
					m_material = new Material((Shader)null);
					m_ownsMaterial = true;
				}
				else if (!m_ownsMaterial)
				{
					Material l_copy = new Material(m_material);
					l_copy.name = m_material.name + " (Instance)";
					m_material = l_copy;
					m_ownsMaterial = true;
				}
				return m_material;
			}
		}

		internal override void OnCloned(Component a_original)
		{
			base.OnCloned(a_original);
			// The clone starts from the same material and copies it on its own first access.
			m_ownsMaterial = false;
		}
	}

	/// <summary>Renders the mesh of the MeshFilter beside it.</summary>
	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Renders a skinned mesh; keeps the mesh the code swaps in.</summary>
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
}
