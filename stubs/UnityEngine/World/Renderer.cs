// Stand-in for UnityEngine's Renderer, MeshRenderer, MeshFilter and Mesh: nothing is drawn, the materials are kept (the engine is not rebuilt here).
namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];

		public Mesh() { }

		public Bounds bounds { get; set; }
		public int vertexCount => m_Vertices.Length;
		public Vector3[] vertices
		{
			get => (Vector3[])m_Vertices.Clone();
			set
			{
				m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
				RecalculateBounds();
			}
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = default; return; }
			var b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Unity's MeshFilter.mesh gives the filter its own copy of the shared mesh on first read;
		/// this stub reads and sets sharedMesh itself, so edits through mesh reach every filter
		/// sharing it.
		/// </summary>
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		bool m_OwnMaterials;

		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set
			{
				if (sharedMaterials.Length == 0) sharedMaterials = new Material[1];
				else sharedMaterials = (Material[])sharedMaterials.Clone();
				sharedMaterials[0] = value;
			}
		}

		// As in Unity, reading `materials` gives this renderer copies of its shared materials once.
		public Material[] materials
		{
			get
			{
				if (!m_OwnMaterials)
				{
					var own = new Material[sharedMaterials.Length];
					for (int i = 0; i < own.Length; i++)
						own[i] = sharedMaterials[i] != null ? new Material(sharedMaterials[i]) { name = sharedMaterials[i].name + " (Instance)" } : null;
					sharedMaterials = own;
					m_OwnMaterials = true;
				}
				return (Material[])sharedMaterials.Clone();
			}
			set { sharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_OwnMaterials = true; }
		}

		public Material material
		{
			get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
			set { sharedMaterial = value; m_OwnMaterials = true; }
		}

		// World-space box around the mesh of the MeshFilter beside this renderer.
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				if (f == null || f.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
				Bounds local = f.sharedMesh.bounds;
				var world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				Vector3 e = local.extents;
				for (int i = 0; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
