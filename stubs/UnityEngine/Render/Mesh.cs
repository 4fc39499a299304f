// Part of the engine stand-in: Mesh (real arrays, copied in and out as Unity does), MeshFilter and the renderers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0], norms = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[][] subs = { new int[0] };
		internal Object instanceOwner;

		public Mesh() { name = ""; }

		public Bounds bounds { get; set; }
		public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector3[] normals { get { return (Vector3[])norms.Clone(); } set { norms = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])uvs.Clone(); } set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }

		// Setting triangles makes one submesh and, as in Unity, recalculates the bounds.
		public int[] triangles
		{
			get { var all = new List<int>(); foreach (var s in subs) all.AddRange(s); return all.ToArray(); }
			set { subs = new[] { value == null ? new int[0] : (int[])value.Clone() }; RecalculateBounds(); }
		}
		public int subMeshCount
		{
			get { return subs.Length; }
			set { var n = new int[Math.Max(value, 0)][]; for (int i = 0; i < n.Length; i++) n[i] = i < subs.Length ? subs[i] : new int[0]; subs = n; }
		}
		public int[] GetTriangles(int submesh) { return (int[])subs[submesh].Clone(); }

		public void RecalculateBounds()
		{
			if (verts.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			var b = new Bounds(verts[0], Vector3.zero);
			foreach (var v in verts) b.Encapsulate(v);
			bounds = b;
		}

		// Area-weighted face normals summed at each vertex.
		public void RecalculateNormals()
		{
			var n = new Vector3[verts.Length];
			foreach (var s in subs)
				for (int i = 0; i + 2 < s.Length; i += 3)
				{
					int a = s[i], b = s[i + 1], c = s[i + 2];
					if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
					var f = Vector3.Cross(verts[b] - verts[a], verts[c] - verts[a]);
					n[a] += f; n[b] += f; n[c] += f;
				}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			norms = n;
		}

		internal Mesh InstanceFor(Object owner)
		{
			var m = (Mesh)MemberwiseClone();
			m.name = name + " Instance";
			m.instanceOwner = owner;
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		// Reading mesh gives this filter its own copy of a shared mesh, once.
		public Mesh mesh
		{
			get
			{
				if (sharedMesh != null && !ReferenceEquals(sharedMesh.instanceOwner, this)) sharedMesh = sharedMesh.InstanceFor(this);
				return sharedMesh;
			}
			set { sharedMesh = value; if (value != null) value.instanceOwner = this; }
		}
	}

	public class Renderer : Component
	{
		bool on = true;
		Material[] mats = new Material[0];

		public bool enabled { get { return on; } set { on = value; } }
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { var n = mats.Length > 0 ? (Material[])mats.Clone() : new Material[1]; n[0] = value; mats = n; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// Reading material gives this renderer its own copy of the shared material, once.
		public Material material
		{
			get
			{
				var m = sharedMaterial;
				if (m != null && !ReferenceEquals(m.instanceOwner, this)) { m = new Material(m) { name = m.name + " (Instance)", instanceOwner = this }; sharedMaterial = m; }
				return m;
			}
			set { sharedMaterial = value; }
		}
		// World-space box around the local bounds; a renderer without geometry is a point at its position.
		public Bounds bounds { get { return WorldBounds(LocalBounds()); } }
		internal virtual Bounds? LocalBounds() { return null; }
		Bounds WorldBounds(Bounds? local)
		{
			if (local == null) return new Bounds(transform.position, Vector3.zero);
			Vector3 c = local.Value.center, e = local.Value.extents;
			var b = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) != 0 ? -e.x : e.x, (i & 2) != 0 ? -e.y : e.y, (i & 4) != 0 ? -e.z : e.z)));
			return b;
		}
	}

	public class MeshRenderer : Renderer
	{
		internal override Bounds? LocalBounds()
		{
			var f = GetComponent<MeshFilter>();
			return f != null && f.sharedMesh != null ? f.sharedMesh.bounds : (Bounds?)null;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
		internal override Bounds? LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : (Bounds?)null; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset = Vector2.zero, mainTextureScale = Vector2.one;
		public Texture mainTexture;
		Dictionary<string, object> props = new Dictionary<string, object>();
		internal Object instanceOwner;

		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color;
			mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; mainTexture = source.mainTexture;
			props = new Dictionary<string, object>(source.props);
		}

		public void SetColor(string propertyName, Color value) { if (propertyName == "_Color") color = value; else props[propertyName] = value; }
		public void SetTextureScale(string propertyName, Vector2 scale) { if (propertyName == "_MainTex") mainTextureScale = scale; else props[propertyName + "_Scale"] = scale; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			// Any name yields a Shader here, created on first request and cached by name, unlike
			// Unity, where Find returns null for a shader it cannot find.
			if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader { name = name };
			return s;
		}
	}
}
