/*
 * Declares an empty component with no fields or behaviour of its own.
 */
using BelmeZa;

public class RandomStartPosition : UnityBehaviour
{
}
