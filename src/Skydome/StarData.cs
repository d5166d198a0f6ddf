/*
 * Serialized record for one catalogued star: an integer hip value, a name, right ascension and
 * declination in degrees, magnitude and distance. Every field has a setter, so values can be
 * written after the asset is created. StarItem uses the name for its object, the angles for
 * placement and the magnitude for size and flare brightness. StarCatalog uses the asset itself as
 * its dictionary key.
 */
using UnityEngine;

namespace Skydome
{
    public class StarData : ScriptableObject
    {
        [SerializeField]
        private int hip;

        [SerializeField]
        private string starName;

        [SerializeField]
        private float rightAscension;

        [SerializeField]
        private float declination;

        [SerializeField]
        private float magnitude;

        [SerializeField]
        private float distance;

        public int Hip
        {
            get { return hip; }
            set { hip = value; }
        }

        public string Name
        {
            get { return starName; }
            set { starName = value; }
        }

        public float RightAscension
        {
            get { return rightAscension; }
            set { rightAscension = value; }
        }

        public float Declination
        {
            get { return declination; }
            set { declination = value; }
        }

        public float Magnitude
        {
            get { return magnitude; }
            set { magnitude = value; }
        }

        public float Distance
        {
            get { return distance; }
            set { distance = value; }
        }
    }
}
