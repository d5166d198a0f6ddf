/*
 * Abstract, empty base component for viewpoint socket types.
 */
using BelmeZa;

public abstract class ViewpointSocket : UnityBehaviour
{
}
