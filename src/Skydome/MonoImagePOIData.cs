/*
 * Point of interest whose click makes PoiAdapter show this single image through SkydomeImage.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    public class MonoImagePOIData : PointOfInterestData
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private RData image;

        public RData Image
        {
            get { return image; }
        }
    }
}
