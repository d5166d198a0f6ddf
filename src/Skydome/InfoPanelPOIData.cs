/*
 * Point of interest whose click makes PoiAdapter open the information panel with this content.
 */
using AllalorTools.Annotations;
using UnityEngine;

namespace Skydome
{
    public class InfoPanelPOIData : PointOfInterestData
    {
        [SerializeField]
        private InformationPanelData panelData;

        public InformationPanelData PanelData
        {
            get { return panelData; }
        }
    }
}
