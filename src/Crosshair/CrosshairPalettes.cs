/*
 * Asset listing the available crosshair palettes; GetPalette scans them in order and returns the
 * first one whose PaletteType matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Crosshair
{
    public class CrosshairPalettes : ScriptableObject
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private List<CrosshairPalette> palettes;

        public CrosshairPalette GetPalette(CrosshairPaletteType paletteType)
        {
            for (var i = 0; i < palettes.Count; ++i)
            {
                var palette = palettes[i];

                if (palette.PaletteType == paletteType)
                {
                    return palette;
                }
            }

            // No match throws, so every palette type the adapter may request needs an entry here.
            throw new ArgumentException(
                "Could not find palette type for type " + paletteType);
        }
    }
}
