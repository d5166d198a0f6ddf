/*
 * Swaps the meshes of every body in a selection group between a low and a high level of detail:
 * the high mesh on selection, the low one on deselection. The atmosphere child created by
 * FxAtmosphere gets the same mesh. Start replaces the public group field with the group component
 * on this object before subscribing.
 */
using BelmeZa;
using SolarSystem;
using UnityEngine;

namespace SolarSystem
{
    public class PlanetLod : UnityBehaviour
    {
        public CelestialBodySelectionGroup group;
        public Mesh lowLod;
        public Mesh hiLod;

        private void OnGroupWasSelected(CelestialBodySelectionGroup group)
        {
            this.ChangeLod(this.hiLod);
        }

        private void OnGroupWasUnselected(CelestialBodySelectionGroup group)
        {
            this.ChangeLod(this.lowLod);
        }

        private void ChangeLod(Mesh mesh)
        {
            foreach (var body in this.group.BodiesInGroup())
            {
                // Each body in the group is expected to carry a MeshFilter and an FxAtmosphere.
                // Setting sharedMesh changes the mesh without making a per-object copy.
                body.gameObject.GetComponent<MeshFilter>().sharedMesh = mesh;

                var atmosphere = body.gameObject.GetComponent<FxAtmosphere>().atmosphere;

                // A body has no atmosphere here when FxAtmosphere attached none.
                if (atmosphere)
                {
                    atmosphere.GetComponent<MeshFilter>().sharedMesh = mesh;
                }
            }
        }

    	// Use this for initialization
    	void Start ()
    	{
            this.group = this.gameObject.GetComponent<CelestialBodySelectionGroup>();
    	    this.group.OnGroupWasSelected += this.OnGroupWasSelected;
    	    this.group.OnGroupWasUnselected += this.OnGroupWasUnselected;
    	}
    }
}
