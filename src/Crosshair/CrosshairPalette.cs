/*
 * Holds the crosshair sprite data: each CrosshairPalette asset has a palette type and a list of
 * type-to-sprite entries, looked up by a linear scan that returns the first match. Populate, run
 * from the inspector context menu, adds one entry with no sprite for every enum value not yet
 * listed and leaves existing entries untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Crosshair
{
    [Serializable]
    public class CrosshairImage
    {
        public CrosshairType Type;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        public Sprite Sprite;
    }

    public class CrosshairPalette : ScriptableObject
    {
        [SerializeField]
        private CrosshairPaletteType paletteType;

        [SerializeField]
        private List<CrosshairImage> images = new List<CrosshairImage>();

        public CrosshairPaletteType PaletteType
        {
            get { return paletteType; }
        }

        public Sprite GetCrosshairSprite(CrosshairType type)
        {
            for (var i = 0; i < images.Count; ++i)
            {
                var crosshairImage = images[i];

                if (crosshairImage.Type == type)
                {
                    return crosshairImage.Sprite;
                }
            }

            // An unlisted type throws instead of returning null; an entry added by Populate still
            // has a null Sprite until one is assigned.
            throw new ArgumentException(
                "Could not find crosshair image type with type " + type);
        }

        [ContextMenu("PopulatePalette")]
        private void Populate()
        {
            foreach (CrosshairType enumValue in Enum.GetValues(typeof(CrosshairType)))
            {
                // Copied into a local so the Exists lambda captures this iteration's value.
                var value = enumValue;

                if (!images.Exists(x => x.Type == value))
                {
                    var crosshairImage = new CrosshairImage()
                    {
                        Type = value
                    };

                    images.Add(crosshairImage);
                }
            }
        }
    }
}
