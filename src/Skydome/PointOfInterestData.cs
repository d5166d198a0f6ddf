/*
 * Asset describing one point of interest: a localized name, right ascension and declination in
 * degrees that place it on the dome, and the type that picks its icon from a palette. Name reads
 * the localizable string on each access.
 */
using UnityEngine;

namespace Skydome
{
    public class PointOfInterestData : ScriptableObject
    {
        [SerializeField]
        private LocalizableString poiName;

        [SerializeField]
        private float rightAscension;

        [SerializeField]
        private float declination;

        [SerializeField]
        private PoiType type;

        public string Name
        {
            get { return poiName.LocalizedString; }
        }

        public float RightAscension
        {
            get { return rightAscension; }
        }

        public float Declination
        {
            get { return declination; }
        }

        public PoiType Type
        {
            get { return type; }
        }
    }
}
