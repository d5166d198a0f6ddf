/*
 * Draws one constellation line as a flat quad between two stars. Initialize takes the stars' world
 * positions, and MakeQuad offsets each end sideways by half the width and converts the four
 * corners into this object's local space. AddLine then appends the corners, two triangles and
 * planar UVs to the object's own mesh. DestroySegment releases that mesh instance.
 */
using UnityEngine;

namespace Skydome
{
    public class ConstellationSegment : BelmeZa.UnityBehaviour
    {
        [SerializeField]
        private MeshFilter meshFilter;

        public void Initialize(StarItem firstStar, StarItem secondStar)
        {
            Vector3 position = firstStar.transform.position;
            Vector3 position2 = secondStar.transform.position;
            // A width of 2 puts each edge one unit from the line; the last argument serves as the
            // normal that, crossed with the line direction, gives the sideways offset.
            this.AddLine(this.meshFilter.mesh, this.MakeQuad(position, position2, 2f, -position + (position2 - position) / 2f), false);
        }

        public void DestroySegment()
        {
            this.meshFilter.mesh.Clear();
            UnityEngine.Object.Destroy(this.meshFilter.mesh);
        }

        private Vector3[] MakeQuad(Vector3 startPosition, Vector3 endPosition, float width)
        {
            // Uses the cross product of both positions as the normal, so the sideways offset lies
            // in the plane through the origin and both points.
            return this.MakeQuad(startPosition, endPosition, width, Vector3.Cross(startPosition, endPosition));
        }

        private Vector3[] MakeQuad(Vector3 startPosition, Vector3 endPosition, float width, Vector3 normal)
        {
            width /= 2f;
            Vector3[] array = new Vector3[4];
            // Sideways unit direction, perpendicular to both the normal and the line; a normal
            // parallel to the line gives a zero vector and a degenerate quad.
            Vector3 normalized = Vector3.Cross(normal, endPosition - startPosition);
            normalized.Normalize();
            array[0] = base.transform.InverseTransformPoint(startPosition + normalized * width);
            array[1] = base.transform.InverseTransformPoint(startPosition + normalized * -width);
            array[2] = base.transform.InverseTransformPoint(endPosition + normalized * width);
            array[3] = base.transform.InverseTransformPoint(endPosition + normalized * -width);
            return array;
        }

        private void AddLine(Mesh mesh, Vector3[] quad, bool tmp)
        {
            int num = mesh.vertices.Length;
            Vector3[] array = mesh.vertices;
            // With tmp false, or on an empty mesh, four vertex slots are appended; with tmp true
            // and existing vertices, the last quad's slots are overwritten instead.
            if (!tmp || num == 0)
            {
                array = this.ResizeVertices(array, 4);
            }
            else
            {
                num -= 4;
            }
            array[num] = quad[0];
            array[num + 1] = quad[1];
            array[num + 2] = quad[2];
            array[num + 3] = quad[3];
            int num2 = mesh.triangles.Length;
            int[] array2 = mesh.triangles;
            if (!tmp || num2 == 0)
            {
                array2 = this.ResizeTriangles(array2, 6);
            }
            else
            {
                num2 -= 6;
            }
            // The two triangles (n, n+1, n+2) and (n+1, n+3, n+2) share the 1-2 diagonal; on an
            // empty mesh n is 0, giving indices 0,1,2,1,3,2.
            array2[num2] = num;
            array2[num2 + 1] = num + 1;
            array2[num2 + 2] = num + 2;
            array2[num2 + 3] = num + 1;
            array2[num2 + 4] = num + 3;
            array2[num2 + 5] = num + 2;
            mesh.vertices = array;
            mesh.triangles = array2;
            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
            Vector2[] array3 = new Vector2[mesh.vertices.Length];
            for (int i = 0; i < array3.Length; i++)
            {
                // UVs are the vertices' local x and z, a planar projection in mesh units rather
                // than a 0-to-1 mapping.
                array3[i] = new Vector2(mesh.vertices[i].x, mesh.vertices[i].z);
            }
            mesh.uv = array3;
        }

        private Vector3[] ResizeVertices(Vector3[] ovs, int ns)
        {
            // Copies the old entries into a longer array; the ns extra slots start at zero and the
            // caller fills them.
            Vector3[] array = new Vector3[ovs.Length + ns];
            for (int i = 0; i < ovs.Length; i++)
            {
                array[i] = ovs[i];
            }
            return array;
        }

        private int[] ResizeTriangles(int[] ovs, int ns)
        {
            int[] array = new int[ovs.Length + ns];
            for (int i = 0; i < ovs.Length; i++)
            {
                array[i] = ovs[i];
            }
            return array;
        }
    }
}
