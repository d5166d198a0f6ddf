/*
 * Turns the attached mesh inside out at Start. It negates every normal and swaps the first two
 * indices of each triangle in every submesh, which reverses the winding so that inner faces
 * render.
 */
using UnityEngine;
using BelmeZa;

[RequireComponent(typeof(MeshFilter))]
public class ReverseNormals : UnityBehaviour
{
    void Start()
    {
        MeshFilter filter = GetComponent(typeof (MeshFilter)) as MeshFilter;
        if (filter != null)
        {
            // Reading filter.mesh gives this renderer its own mesh instance, so the shared mesh
            // asset is left unchanged.
            Mesh mesh = filter.mesh;
            Vector3[] normals = mesh.normals;
            
            for (int i = 0; i < normals.Length; i++)
            {
                normals[i] = - normals[i];
            }

            mesh.normals = normals;

            for (int m = 0; m < mesh.subMeshCount; m++)
            {
                int[] triangles = mesh.GetTriangles(m);
                for (int i = 0; i < triangles.Length; i+=3)
                {
                    int temp = triangles[i];
                    triangles[i] = triangles[i + 1];
                    triangles[i + 1] = temp;
                }
                mesh.SetTriangles(triangles, m);
            }
        }
    }
}
