/*
 * Marker attribute for inspector fields; it holds no data or logic of its own.
 */
using UnityEngine;

public class EnumFlagsAttribute : PropertyAttribute {}
