/*
 * Declares an empty component type with no members of its own.
 */
using BelmeZa;

namespace SolarSystem
{
    public class CelestialBodyIcon : UnityBehaviour
    {
    }
}
