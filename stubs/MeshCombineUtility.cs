// Stand-in for MeshCombineUtility (outside library): joins mesh instances, each moved by its matrix, into one new mesh.
using System;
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

    // Plain triangles in one submesh; generateStrips is not used.
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach (MeshInstance combine in combines)
        {
            if (combine.mesh == null)
            {
                continue;
            }
            int offset = vertices.Count;
            foreach (Vector3 vertex in combine.mesh.vertices)
            {
                vertices.Add(combine.transform.MultiplyPoint(vertex));
            }
            foreach (int index in combine.mesh.GetTriangles(combine.subMeshIndex))
            {
                triangles.Add(index + offset);
            }
        }
        Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        return mesh;
    }
}
