/*
 * Empty component with no members of its own; LandingTargetSprite reads the transform of an
 * instance.
 */
using UnityEngine;
using BelmeZa;

public class LandingTarget : UnityBehaviour
{
}
