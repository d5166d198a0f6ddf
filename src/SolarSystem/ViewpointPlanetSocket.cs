/*
 * Keeps the socket at a body-scaled distance from its parent: Start records the initial local
 * distance, and each frame the socket is placed on the local z axis at that distance times
 * BodyScale, so 3 and 2 give (0, 0, 6).
 */
using UnityEngine;

namespace SolarSystem
{
    public class ViewpointPlanetSocket : ViewpointSocket
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        CelestialBody body;

        private float startDistance;

        // Use this for initialization
        void Start()
        {
             startDistance = Vector3.Magnitude(transform.localPosition);
        }

        // Update is called once per frame
        void Update()
        {
            float dist = startDistance * body.BodyScale;

            transform.localPosition = new Vector3(0, 0, dist);
        }
    }
}
