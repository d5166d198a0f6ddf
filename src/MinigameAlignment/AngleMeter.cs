/*
 * A UnityBehaviour holding one required UI Image reference and no per-frame behaviour.
 */
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

namespace MinigameAlignment
{
    public class AngleMeter : UnityBehaviour
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)] private Image  image;

        private void Update()
        {      
        }
    }
}
