// Stand-in for UnityEngine.Mesh and UnityEngine.MeshFilter: a mesh keeps the vertices it is given; the filter
// holds the mesh a renderer would draw.
namespace UnityEngine
{
	public class Mesh : Object
	{
		private Vector3[] m_vertices = new Vector3[0];

		/// <summary>The vertex positions (a copy each way, as Unity).</summary>
		public Vector3[] vertices
		{
			get { return (Vector3[])m_vertices.Clone(); }
			set { m_vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		internal override Object CloneAsset()
		{
			Mesh l_copy = (Mesh)base.CloneAsset();
			l_copy.m_vertices = (Vector3[])m_vertices.Clone();
			return l_copy;
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_mesh;

		/// <summary>The filter's mesh; a filter without one gets a new empty mesh on first access, as Unity.</summary>
		public Mesh mesh
		{
			get
			{
				if (m_mesh == null)
					m_mesh = new Mesh();
				return m_mesh;
			}
			set { m_mesh = value; }
		}
	}
}
