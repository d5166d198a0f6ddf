// Stand-in for the Unity engine's Mesh, MeshFilter and CombineInstance: vertex data kept in arrays,
// with real bounds, normals and mesh combining; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector2[] m_Uv = new Vector2[0];
        private List<int[]> m_SubMeshes = new List<int[]> { new int[0] };

        public Mesh()
        {
        }

        internal Mesh(Mesh aSource)
        {
            name = aSource.name;
            m_Vertices = aSource.vertices;
            m_Normals = aSource.normals;
            m_Uv = aSource.uv;
            m_SubMeshes = aSource.m_SubMeshes.Select(t => (int[])t.Clone()).ToList();
            bounds = aSource.bounds;
        }

        public Bounds bounds { get; set; }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        /// <summary>Every sub-mesh's triangles, one after another; setting them leaves one sub-mesh.</summary>
        public int[] triangles
        {
            get { return m_SubMeshes.SelectMany(t => t).ToArray(); }
            // Setting triangles here leaves bounds as they were, unlike Unity, which recalculates
            // the bounds when the triangle array is assigned; call RecalculateBounds after it.
            set { m_SubMeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() }; }
        }

        public int vertexCount
        {
            get { return m_Vertices.Length; }
        }

        public int subMeshCount
        {
            get { return m_SubMeshes.Count; }
        }

        public int[] GetTriangles(int aSubMesh)
        {
            return (int[])m_SubMeshes[aSubMesh].Clone();
        }

        public void SetTriangles(int[] aTriangles, int aSubMesh)
        {
            // An index past the last sub-mesh adds empty sub-meshes up to it in this stub, unlike
            // Unity, which logs an error for an out-of-range sub-mesh and does not grow
            // subMeshCount. The bounds are not recalculated either.
            while (m_SubMeshes.Count <= aSubMesh)
            {
                m_SubMeshes.Add(new int[0]);
            }
            m_SubMeshes[aSubMesh] = (int[])aTriangles.Clone();
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Uv = new Vector2[0];
            m_SubMeshes = new List<int[]> { new int[0] };
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds lBounds = new Bounds(m_Vertices[0], Vector3.zero);
            foreach (Vector3 lVertex in m_Vertices)
            {
                lBounds.Encapsulate(lVertex);
            }
            bounds = lBounds;
        }

        /// <summary>Each vertex's normal is the sum of its triangles' (area-weighted) normals, normalized.</summary>
        public void RecalculateNormals()
        {
            Vector3[] lNormals = new Vector3[m_Vertices.Length];
            int[] lTriangles = triangles;
            for (int i = 0; i + 2 < lTriangles.Length; i += 3)
            {
                int lA = lTriangles[i], lB = lTriangles[i + 1], lC = lTriangles[i + 2];
                Vector3 lFace = Vector3.Cross(m_Vertices[lB] - m_Vertices[lA], m_Vertices[lC] - m_Vertices[lA]);
                lNormals[lA] += lFace;
                lNormals[lB] += lFace;
                lNormals[lC] += lFace;
            }
            for (int i = 0; i < lNormals.Length; i++)
            {
                lNormals[i] = lNormals[i].normalized;
            }
            m_Normals = lNormals;
        }

        /// <summary>Replaces this mesh by the given meshes, each moved by its matrix, in one sub-mesh.</summary>
        public void CombineMeshes(CombineInstance[] aCombine)
        {
            List<Vector3> lVertices = new List<Vector3>();
            List<Vector3> lNormals = new List<Vector3>();
            List<Vector2> lUv = new List<Vector2>();
            List<int> lTriangles = new List<int>();
            foreach (CombineInstance lInstance in aCombine)
            {
                Mesh lMesh = lInstance.mesh;
                if (lMesh == null)
                {
                    continue;
                }
                int lBase = lVertices.Count;
                Matrix4x4 lMatrix = lInstance.transform;
                foreach (Vector3 lVertex in lMesh.m_Vertices)
                {
                    lVertices.Add(lMatrix.MultiplyPoint3x4(lVertex));
                }
                for (int i = 0; i < lMesh.m_Vertices.Length; i++)
                {
                    lNormals.Add(i < lMesh.m_Normals.Length ? lMatrix.MultiplyVector(lMesh.m_Normals[i]).normalized : Vector3.zero);
                    lUv.Add(i < lMesh.m_Uv.Length ? lMesh.m_Uv[i] : Vector2.zero);
                }
                lTriangles.AddRange(lMesh.m_SubMeshes.SelectMany(t => t).Select(t => t + lBase));
            }
            m_Vertices = lVertices.ToArray();
            m_Normals = lNormals.ToArray();
            m_Uv = lUv.ToArray();
            m_SubMeshes = new List<int[]> { lTriangles.ToArray() };
            RecalculateBounds();
        }
    }

    public class MeshFilter : Component
    {
        private Mesh m_SharedMesh;
        [NonSerialized] private Mesh m_Instance;

        public Mesh sharedMesh
        {
            get { return m_SharedMesh; }
            set { m_SharedMesh = value; }
        }

        /// <summary>This filter's own copy of its mesh, made on first use (an empty one if none is set).</summary>
        public Mesh mesh
        {
            get
            {
                if (m_SharedMesh == null)
                {
                    m_SharedMesh = new Mesh();
                    m_Instance = m_SharedMesh;
                }
                else if (!ReferenceEquals(m_SharedMesh, m_Instance))
                {
                    m_Instance = new Mesh(m_SharedMesh) { name = m_SharedMesh.name + " Instance" };
                    m_SharedMesh = m_Instance;
                }
                return m_Instance;
            }
            set
            {
                m_SharedMesh = value;
                m_Instance = value;
            }
        }
    }
}
