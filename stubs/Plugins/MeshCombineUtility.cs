// Stands in for the Standard Assets mesh combiner (MeshCombineUtility) that CombineChildren uses: it joins the meshes into one.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
	public struct MeshInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}

	// Strips are not made: the result always holds plain triangles.
	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		var vertices = new List<Vector3>();
		var normals = new List<Vector3>();
		var uv = new List<Vector2>();
		var triangles = new List<int>();
		bool anyNormals = false, anyUv = false;
		foreach (var c in combines)
			if (c.mesh != null)
			{
				anyNormals |= c.mesh.normals.Length > 0;
				anyUv |= c.mesh.uv.Length > 0;
			}

		foreach (var c in combines)
		{
			if (c.mesh == null) continue;
			int offset = vertices.Count;
			Vector3[] v = c.mesh.vertices;
			Vector3[] n = c.mesh.normals;
			Vector2[] t = c.mesh.uv;
			for (int i = 0; i < v.Length; i++)
			{
				vertices.Add(c.transform.MultiplyPoint3x4(v[i]));
				if (anyNormals) normals.Add(i < n.Length ? c.transform.MultiplyVector(n[i]).normalized : Vector3.zero);
				if (anyUv) uv.Add(i < t.Length ? t[i] : Vector2.zero);
			}
			int[] tris = c.mesh.GetTriangles(c.subMeshIndex);
			foreach (int index in tris) triangles.Add(index + offset);
		}

		// The Standard Assets combiner also copies tangents, vertex colors and the second UV set,
		// but this one drops them.
		var mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		if (anyNormals) mesh.normals = normals.ToArray();
		if (anyUv) mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
