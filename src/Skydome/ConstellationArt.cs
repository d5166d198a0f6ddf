/*
 * Places a constellation's artwork as a textured quad in the sky. An affine matrix is fitted that
 * maps three chosen pixel positions on the image onto three star positions, and the image
 * rectangle is passed through it to produce two triangles. ArtData supplies the image, the three
 * stars and the matching pixel coordinates. Initialize builds the matrix, then texture
 * coordinates, vertices, indices, mesh and position, each step using the arrays from the one
 * before. DestroyArt releases the material and mesh instances this creates.
 */
using System;
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    [Serializable]
    public class ArtData
    {
            public Texture2D imageTexture;

            public Vector2 textureCoordinate1;

            public StarData star1;

            public Vector2 textureCoordinate2;

            public StarData star2;

            public Vector2 textureCoordinate3;

            public StarData star3;
    }

    public class ConstellationArt : UnityBehaviour
    {
        private Vector2 textureSize;

        private Vector2[] texCoords;

        private Vector3[] vertices;

        private int[] triangles;

        private MeshFilter artMeshFilter;

        private MeshRenderer artMeshRenderer;

        /// <summary>
        /// Maps image pixel space, with y measured up from the bottom, to world space; its fourth
        /// column holds the translation that SetPosition applies.
        /// </summary>
        private Matrix4x4 matrix;

        public void Initialize(ArtData artData)
        {
            this.textureSize = new Vector2((float)artData.imageTexture.width, (float)artData.imageTexture.height);

            this.InitMatrix4X4(artData);
            this.InitTexCoords();
            this.InitVertices();
            this.InitTriangles();
            this.InitMesh(artData.imageTexture);
            this.RecaculateMesh();
            this.SetPosition();
        }

        public void DestroyArt()
        {
            if (this.artMeshRenderer != null)
            {
                // The material and mesh read through the renderer and filter are per-object
                // instances, so they are destroyed explicitly.
                UnityEngine.Object.Destroy(this.artMeshRenderer.material);
                this.artMeshRenderer.material = null;
            }
            if (this.artMeshFilter != null)
            {
                this.artMeshFilter.mesh.Clear();
                UnityEngine.Object.Destroy(this.artMeshFilter.mesh);
            }
        }

        private void InitMatrix4X4(ArtData artData)
        {
            Vector3 position = MonoSingleton<StarCatalog>.Instance.GetStarItem(artData.star1).transform.position;
            Vector3 position2 = MonoSingleton<StarCatalog>.Instance.GetStarItem(artData.star2).transform.position;
            Vector3 position3 = MonoSingleton<StarCatalog>.Instance.GetStarItem(artData.star3).transform.position;
            // A fourth point, one unit off the star triangle along its normal, fixes depth; the
            // three stars must not be collinear, or the cross product is zero and the fit fails.
            Vector3 normalized = position + Vector3.Cross(position2 - position, position3 - position).normalized;
            Matrix4x4 to = default(Matrix4x4);
            to.SetColumn(0, new Vector4(position[0], position[1], position[2], 1f));
            to.SetColumn(1, new Vector4(position2[0], position2[1], position2[2], 1f));
            to.SetColumn(2, new Vector4(position3[0], position3[1], position3[2], 1f));
            to.SetColumn(3, new Vector4(normalized[0], normalized[1], normalized[2], 1f));
            Matrix4x4 from = default(Matrix4x4);
            // Pixel y is flipped against the image height: for a 512-pixel-high image, a
            // coordinate y of 12 becomes 500.
            from.SetColumn(0, new Vector4(artData.textureCoordinate1.x, this.textureSize.y - artData.textureCoordinate1.y, 0f, 1f));
            from.SetColumn(1, new Vector4(artData.textureCoordinate2.x, this.textureSize.y - artData.textureCoordinate2.y, 0f, 1f));
            from.SetColumn(2, new Vector4(artData.textureCoordinate3.x, this.textureSize.y - artData.textureCoordinate3.y, 0f, 1f));
            // The fourth texture point is the first one lifted by the image width along z, so one
            // image width off the image plane corresponds to the unit step along the star normal.
            // The three pixel coordinates must not be collinear, or the inverse does not exist.
            from.SetColumn(3, new Vector4(artData.textureCoordinate1.x, this.textureSize.y - artData.textureCoordinate1.y, this.textureSize.x, 1f));
            // Solving to = M * from gives M = to * from.inverse, which is affine because every
            // column has w = 1.
            this.matrix = to * from.inverse;
        }

        private void InitTexCoords()
        {
            int num = 0;
            this.texCoords = new Vector2[6];
            // Two triangles over the unit square, (0,0),(1,0),(0,1) and (1,0),(1,1),(0,1), which
            // share the diagonal.
            this.texCoords[num++] = new Vector2(0f, 0f);
            this.texCoords[num++] = new Vector2(1f, 0f);
            this.texCoords[num++] = new Vector2(0f, 1f);
            this.texCoords[num++] = new Vector2(1f, 0f);
            this.texCoords[num++] = new Vector2(1f, 1f);
            this.texCoords[num++] = new Vector2(0f, 1f);
        }

        private void InitVertices()
        {
            this.vertices = new Vector3[this.texCoords.Length];
            for (int i = 0; i < this.texCoords.Length; i++)
            {
                Vector2 vector = this.texCoords[i];
                // UVs are scaled to pixels. The implicit Vector3-to-Vector4 conversion sets w to
                // 0, so only the linear part of the matrix applies, and the vertices become
                // offsets from the translation that SetPosition assigns.
                this.vertices[i] = (this.matrix * new Vector3(vector[0] * this.textureSize.x, vector[1] * this.textureSize.y, 0f));
            }
        }

        private void InitTriangles()
        {
            // Each of the six vertices is used exactly once in order, so the index list is simply
            // 0 to 5.
            this.triangles = new int[this.vertices.Length];
            for (int i = 0; i < this.vertices.Length; i++)
            {
                this.triangles[i] = i;
            }
        }

        private void InitMesh(Texture2D texture)
        {
            this.artMeshRenderer = base.GetComponent<MeshRenderer>();
            // Each art object gets a new material tinted white at half alpha, so the image shows
            // semi-transparent; DestroyArt destroys that material.
            this.artMeshRenderer.material = new Material(Shader.Find("UI/Default"));
            this.artMeshRenderer.material.mainTexture = texture;
            this.artMeshRenderer.material.color = new Color(1f, 1f, 1f, 0.5f);
            this.artMeshFilter = base.GetComponent<MeshFilter>();
            this.artMeshFilter.mesh.vertices = this.vertices;
            this.artMeshFilter.mesh.uv = this.texCoords;
            this.artMeshFilter.mesh.triangles = this.triangles;
        }

        private void RecaculateMesh()
        {
            this.artMeshFilter.mesh.RecalculateBounds();
            this.artMeshFilter.mesh.RecalculateNormals();
        }

        private void SetPosition()
        {
            base.transform.position = new Vector3(this.matrix.m03, this.matrix.m13, this.matrix.m23);
        }
    }
}
