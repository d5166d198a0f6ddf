/*
 * Maps point-of-interest types to icon sprites for each palette, and PoiPalettes chooses the
 * palette by its type. Both lookups scan their list and take the first match, so a duplicate type
 * later in a list is never reached.
 */
using System;
using System.Collections.Generic;
using AllalorTools.Annotations;
using UnityEngine;

namespace Skydome
{
    [Serializable]
    public class IconMapItem
    {
        public Sprite Icon;
        public PoiType Type;
    }

    public class PoiPalette : ScriptableObject
    {
        [SerializeField]
        private PoiPaletteType paletteType;

        [SerializeField]
        private List<IconMapItem> iconMap;

        public PoiPaletteType PaletteType
        {
            get { return paletteType; }
        }

        /// <summary>
        /// Logs and returns null when the type has no entry, so the caller gets a null sprite.
        /// </summary>
        public Sprite GetIconSprite(PoiType type)
        {
            for (int i = 0; i < iconMap.Count; i++)
            {
                if (iconMap[i].Type == type)
                {
                    return iconMap[i].Icon;
                }
            }

            UnityEngine.Debug.Log("Missing sprite for POI type " + type);

            return null;
        }

        [UsedImplicitly]
        [ContextMenu("PopulatePalette")]
        private void Populate()
        {
            foreach (PoiType type in Enum.GetValues(typeof(PoiType)))
            {
                var enumValue = type;
                if (!iconMap.Exists(x => x.Type == enumValue))
                {
                    IconMapItem item = new IconMapItem { Type = enumValue };
                    iconMap.Add(item);
                }
            }
        }
    }

    public class PoiPalettes : ScriptableObject
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private List<PoiPalette> palettes;

        /// <summary>
        /// Unlike the icon lookup, a missing palette throws an ArgumentException.
        /// </summary>
        public PoiPalette GetPalette(PoiPaletteType paletteType)
        {
            for (int i = 0; i < palettes.Count; i++)
            {
                var palette = palettes[i];
                if (palette.PaletteType == paletteType)
                {
                    return palette;
                }
            }

            throw new ArgumentException("Could not find palette type for type " + paletteType);
        }
    }
}
