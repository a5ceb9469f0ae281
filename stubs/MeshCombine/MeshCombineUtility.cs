// Stand-in for Unity's Standard Assets MeshCombineUtility: joins the instances' meshes (vertices,
// normals, uv and triangles, moved by each instance's matrix) into one Mesh. No triangle strips.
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

	public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
	{
		List<Vector3> vertices = new List<Vector3>();
		List<Vector3> normals = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<int> triangles = new List<int>();
		foreach (MeshInstance combine in combines)
		{
			Mesh m = combine.mesh;
			if (m == null) continue;
			int offset = vertices.Count;
			for (int i = 0; i < m.vertices.Length; i++)
			{
				vertices.Add(combine.transform.MultiplyPoint(m.vertices[i]));
				normals.Add(i < m.normals.Length ? combine.transform.MultiplyVector(m.normals[i]).normalized : Vector3.zero);
				uv.Add(i < m.uv.Length ? m.uv[i] : Vector2.zero);
			}
			foreach (int t in m.GetTriangles(combine.subMeshIndex)) triangles.Add(t + offset);
		}
		Mesh mesh = new Mesh();
		mesh.name = "Combined Mesh";
		mesh.vertices = vertices.ToArray();
		mesh.normals = normals.ToArray();
		mesh.uv = uv.ToArray();
		mesh.triangles = triangles.ToArray();
		return mesh;
	}
}
