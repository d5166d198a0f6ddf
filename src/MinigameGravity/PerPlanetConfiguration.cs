/*
 * Per-planet asset: Gravity drives physics, FiringStrength the launch velocity, and RealGravity
 * and the title id the display.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class PerPlanetConfiguration : ScriptableObject
    {
        public PlanetType PlanetType;
        public float Gravity;
        public float FiringStrength;
        public float RealGravity;
        public string PlanetGravityTitleId;
    }
}
