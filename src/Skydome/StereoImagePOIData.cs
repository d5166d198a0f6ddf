/*
 * Point of interest with a left and a right image, which PoiAdapter shows on the paired renderers
 * of SkydomeImage when it is clicked.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    public class StereoImagePOIData : PointOfInterestData
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData leftImage;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData rightImage;

        public RData LeftImage
        {
            get { return leftImage; }
        }

        public RData RightImage
        {
            get { return rightImage; }
        }
    }
}
