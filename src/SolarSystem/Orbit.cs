/*
 * Common interface for orbits: a body scale, a factor that scales orbit coordinates, and 2D
 * sampling at an angle given in degrees.
 */
using UnityEngine;
using BelmeZa;

namespace SolarSystem
{
    public abstract class Orbit : UnityBehaviour
    {
        public abstract float BodyScale { get; }

        public abstract float OrbitScaleFactor { get; }

        public abstract Vector2 SamplePositionAt(float degrees);
    }
}
