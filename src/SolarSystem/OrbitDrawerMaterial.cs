/*
 * Empty component with no fields or behavior of its own.
 */
using BelmeZa;
using UnityEngine;
using AllalorTools;

namespace SolarSystem
{
    public class OrbitDrawerMaterial : UnityBehaviour
    {
    }
}
