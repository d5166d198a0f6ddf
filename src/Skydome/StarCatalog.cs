/*
 * Catalogue reached through Instance that spawns star objects from star data, indexes them by
 * their data asset and bakes all their meshes into one combined mesh. SpawnStar leaves each star
 * inactive. CombineMeshes must run after the stars are spawned to show them as one mesh. Single
 * stars are then looked up by data or picked at random, for example to place meteors.
 */
using System.Collections.Generic;
using System.Linq;
using BelmeZa;
using UnityEngine;
using UnityEngine.Serialization;

namespace Skydome
{
    public class StarCatalog : MonoSingleton<StarCatalog>
    {
        [FormerlySerializedAs("m_StarPrefab")]
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData starPrefab;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        [FormerlySerializedAs("m_StarMeshRenderer")]
        private MeshRenderer starMeshRenderer;

        /// <summary>The mesh filter that is used to combine ALL stars into 1 object using CombineInstance </summary>
        [SerializeField]
        [FormerlySerializedAs("m_StarMeshFilter")]
        [SerializationOptions(RequireNotNull = true)]
        private MeshFilter starMeshFilter;

        private readonly Dictionary<StarData, StarItem> stars = new Dictionary<StarData, StarItem>();

        protected override void Init()
        {
            starMeshFilter.mesh = new Mesh();
        }

        public StarItem SpawnStar(StarData starData, Transform parent)
        {
            GameObject star = Instantiate(starPrefab.target, transform.position, transform.rotation) as GameObject;

            var starItem = star.GetComponent<StarItem>();
            starItem.Init(starData);
            starItem.transform.parent = parent;
            starItem.SetPosition();
            // Dictionary.Add throws on a StarData that was already spawned, so each data asset
            // gets one star.
            stars.Add(starData, starItem);

            star.SetActive(false);

            return starItem;
        }

        private List<StarItem> starItemCache;
        public void CombineMeshes()
        {
            var meshFiltersToCombine = new List<MeshFilter>();
            foreach (KeyValuePair<StarData, StarItem> star in stars)
            {
                meshFiltersToCombine.Add(star.Value.MeshFilter);
            }

            var instances = new CombineInstance[meshFiltersToCombine.Count];

            for (int i = 0; i < meshFiltersToCombine.Count; i++)
            {
                instances[i].mesh = meshFiltersToCombine[i].sharedMesh;
                // Baking the world matrix keeps each star's placement in the combined mesh.
                instances[i].transform = meshFiltersToCombine[i].transform.localToWorldMatrix;
                 meshFiltersToCombine[i].gameObject.SetActive(false);
            }

            starMeshFilter.mesh.CombineMeshes(instances);
        }

        public bool DoesStarExist(StarData starData)
        {
            return starData != null && stars.ContainsKey(starData);
        }

        public StarItem GetStarItem(StarData starData)
        {
            // Returns null for null or unknown data instead of throwing.
            return DoesStarExist(starData) ? stars[starData] : null;
        }

        protected override void OnDestroy()
        {
            starMeshFilter.mesh.Clear();
            Destroy(starMeshFilter.mesh);
            base.OnDestroy();
        }

        public StarItem GetRandomStar()
        {
            // The list is built on the first call and not rebuilt, so stars spawned afterwards are
            // never picked. At least one star must exist, since Random.Range(0, 0) returns 0.
            if (starItemCache == null)
            {
                starItemCache = stars.Values.ToList();
            }
            return starItemCache[Random.Range(0, starItemCache.Count)];
        }
    }
}
