/*
 * Serialized list of viewpoint–body pairs, searched linearly by GetViewpointFor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolarSystem
{
    //A map between viewpoints and celestial bodies.
    public class ViewpointRelationMap : MonoBehaviour
    {
        [Serializable]
        private class KeyValue
        {
              [SerializationOptions(RequireNotNull = true)]
            [SerializeField]
            public Viewpoint viewpoint;
              [SerializationOptions(RequireNotNull = true)]
            [SerializeField]
            public CelestialBody body;
        }
        
        [SerializeField] private List<KeyValue> relations = null;

        /// <summary>
        /// Returns the viewpoint of the first pair whose body matches, so duplicate bodies resolve
        /// to the earliest entry. An empty Optional means no pair matches, leaving the caller to
        /// choose a fallback.
        /// </summary>
        public Optional<Viewpoint> GetViewpointFor(CelestialBody body)
        {
            for (var i = 0; i < relations.Count; i++)
            {
                if (relations[i].body == body)
                {

                    return new Optional<Viewpoint>(relations[i].viewpoint);
                }
            }
            return new Optional<Viewpoint>();
        }

    }
}
