/*
 * Empty component with no fields or behavior of its own.
 */
using BelmeZa;

namespace SolarSystem
{
    public class ViewModesValues : UnityBehaviour
    {
    
    }
}
