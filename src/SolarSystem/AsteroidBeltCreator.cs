/*
 * Builds an asteroid belt as one combined mesh by copying a single template mesh numAsteroids
 * times. Each copy is randomly rotated, scaled and placed inside a torus. Start builds the belt
 * once, and while the public update flag is set, Update rebuilds it every frame. Reseeding Unity's
 * global random generator with the serialized seed before each build makes every rebuild produce
 * the same belt. The result goes into this object's MeshFilter mesh, and the renderer gets the
 * asteroid material.
 */
using System;
using BelmeZa;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SolarSystem
{
	public class AsteroidBeltCreator : UnityBehaviour
	{
		[Serializable]
		private struct Asteroid
		{
			public Mesh asteroidMesh;
			public Material material;
		}

		[SerializeField]
		private Asteroid asteroids;

		[SerializeField]
		private int numAsteroids;

		[SerializeField]
		private float ringRadius;
		[SerializeField]
		private float tubeRadius;

		[SerializeField]
		private Vector3 minScale;
		[SerializeField]
		private Vector3 maxScale;

		[SerializeField]
		private int seed;

		[SerializeField]
		private float flattening = 1.0f;

		[SerializeField]
		private float heightFlattening = 1.0f;

		public bool update;

		private void Start()
		{
			GenerateAsteroidBelt();
		}

		private void Update()
		{
			if (update)
			{
				GenerateAsteroidBelt();
			}
		}

		private void GenerateAsteroidBelt()
		{
			Random.seed = seed;
			var vertices = asteroids.asteroidMesh.vertices;
			var normals = asteroids.asteroidMesh.normals;
			var triangles = asteroids.asteroidMesh.triangles;
			var uvs = asteroids.asteroidMesh.uv;
			var numSubMeshVertices = asteroids.asteroidMesh.vertexCount;
			// Each copy owns a contiguous block of vertices and indices: copy m uses vertices
			// m*vertexCount up to (m+1)*vertexCount-1, so with 100 vertices copy 2 starts at 200.
			var totalVertices = numAsteroids * numSubMeshVertices;
			var numIndices = triangles.Length;
			var totalIndices = numIndices * numAsteroids;

			var proceduralVerts = new Vector3[totalVertices];
			var normalBuffer = new Vector3[totalVertices];
			var indices = new int[totalIndices];
			var uvsBuffer = new Vector2[totalVertices];

			for (int m = 0; m < numAsteroids; m++)
			{
				Vector3 offset = RandInTorus();
				var rotation = Quaternion.Euler(Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f), Random.Range(0.0f, 360.0f));
				// One lerp factor is used for all three axes, so each asteroid's proportions sit
				// on the line between minScale and maxScale.
				var scaling = Vector3.Lerp(minScale, maxScale, Random.Range(0.0f, 1.0f));
				for (int i = 0; i < numSubMeshVertices; i++)
				{
					proceduralVerts[i + numSubMeshVertices * m] = Vector3.Scale(rotation * vertices[i], scaling) + offset;
					uvsBuffer[i + numSubMeshVertices * m] = uvs[i];
					// Normals are rotated with the vertices but not scaled.
					normalBuffer[i + numSubMeshVertices * m] = rotation * normals[i];
				}

				for (int i = 0; i < numIndices; i++)
				{
					// Template indices are shifted by the start of the copy's vertex block; with
					// 100 vertices, index 5 of copy 2 becomes 205.
					indices[i + numIndices * m] = triangles[i] + m * numSubMeshVertices;
				}
			}

			var proceduralMesh = GetComponent<MeshFilter>();
			var mesh = proceduralMesh.mesh;
			if (mesh == null)
			{
				mesh = new Mesh();
			}

			mesh.Clear();
			mesh.vertices = proceduralVerts;
			mesh.triangles = indices;
			mesh.uv = uvsBuffer;
			mesh.normals = normalBuffer;

			GetComponent<MeshRenderer>().material = asteroids.material;
		}

		private Vector3 RandInTorus()
		{
			var theta = Random.Range(0.0f, 360.0f);
			var majorOrigin = Vector3.up * ringRadius;
			majorOrigin = Quaternion.AngleAxis(theta, Vector3.forward) * majorOrigin;
			// flattening stretches only the x of the ring centre, which turns the circle into an
			// ellipse.
			majorOrigin.x *= flattening;

			// This is perpendicular to the radial direction within the ring plane and serves as
			// the axis the tube offset is spun around.
			var minorOrigin = Vector3.Cross(majorOrigin, Vector3.forward);
			var offsetToCenter = majorOrigin.normalized * Random.Range(0.0f, tubeRadius);
			offsetToCenter = Quaternion.AngleAxis(Random.Range(0.0f, 360.0f), minorOrigin) * offsetToCenter;

			// Scaling only z squashes the tube's thickness out of the ring plane.
			offsetToCenter.z *= heightFlattening;

			return majorOrigin + offsetToCenter;
		}

		protected override void OnDestroy()
		{
			// Reseeds the global generator from elapsed seconds, so random calls elsewhere do not
			// keep following the fixed belt seed.
			Random.seed = (int) Time.realtimeSinceStartup;
		}
	}
}
