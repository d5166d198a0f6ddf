/*
 * Supplies the light direction as the unit vector pointing from the earth toward the viewer.
 * Example: earth at (0, 0, 10) and viewer at the origin give (0, 0, -1).
 */
using BelmeZa;
using SolarSystem;
using UnityEngine;

namespace Skydome
{
    public class EarthShader : SolarSystem.EarthShader
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Transform earth;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Transform viewer;

        protected override Vector3 LightDirection()
        {
            Vector3 direction = earth.transform.position - viewer.transform.position; 
            direction.Normalize();
            return -direction;
        }
    }
}
