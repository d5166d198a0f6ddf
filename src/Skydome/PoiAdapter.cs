/*
 * Creates point-of-interest objects from data assets, keeps them in a list, and shows, hides or
 * removes them by matching the data reference, so every object built from the same data is
 * affected together. Each object's clicks come back through OnPoiClicked, which opens the
 * information panel or the image viewer depending on the data subtype and then raises PoiClicked.
 * Icons come from the current palette, chosen in Awake. They are set when an object is added and
 * again whenever the palette changes.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using AllalorTools.Annotations;
using UnityEngine;

namespace Skydome
{
    public class PoiAdapter : UnityBehaviour
    {
        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private PoiPaletteType defaultPaletteType;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private PoiPalettes palettes;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData poiPrefab;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private Transform container;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private GenericInformationPanel infoPanel;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private SkydomeImage skydomeImage;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        private CrosshairTooltip tooltip;

        public event Action<PointOfInterestData> PoiClicked;

        private readonly List<PointOfInterest> pointsOfInterest = new List<PointOfInterest>();

        private PoiPaletteType currentPaletteType;

        public void Initialize()
        {
            skydomeImage.HideImage();
        }

        /// <summary>
        /// The object is parented and positioned before it can be hidden. The Pressed subscription
        /// is matched by the unsubscription in RemovePoi, and the container is passed to Initialize
        /// as the look-at target.
        /// </summary>
        public void AddPoi(PointOfInterestData poiData, bool isHidden = false)
        {
            var s = Instantiate(poiPrefab.target) as GameObject;
            s.transform.SetParent(container);
            var poi = s.GetComponent<PointOfInterest>();
            pointsOfInterest.Add(poi);
            poi.Initialize(poiData, container, tooltip);
            poi.SetPosition();
            SetPoiIcon(poi);

            if (isHidden)
            {
                poi.Hide();
            }

            poi.Pressed += OnPoiClicked;
        }

        public void RemoveAllPoi()
        {
            // RemovePoi may take out several entries that share one data asset, so the index is
            // clamped to the new count. Example: with three entries where 1 and 2 share data, i =
            // 2 removes both, the count drops to 1, and the next i is min(2, 1) - 1 = 0.
            for (int i = pointsOfInterest.Count - 1; i >= 0; i = Math.Min(i, pointsOfInterest.Count) - 1)
            {
                RemovePoi(pointsOfInterest[i].Data);
            }
        }

        public void RemovePoi(PointOfInterestData poiData)
        {
            // Walking backwards keeps RemoveAt from shifting entries that have not been checked
            // yet.
            for (int i = pointsOfInterest.Count - 1; i >= 0; i--)
            {
                var poi = pointsOfInterest[i];
                if (poi.Data == poiData)
                {
                    poi.Pressed -= OnPoiClicked;
                    Destroy(poi.gameObject);
                    pointsOfInterest.RemoveAt(i);
                }
            }
        }

        public void ShowAllPoi()
        {
            for (int i = 0; i < pointsOfInterest.Count; i++)
            {
                ShowPoi(pointsOfInterest[i].Data);
            }
        }

        public void ShowPoi(PointOfInterestData poiData)
        {
            for (int i = 0; i < pointsOfInterest.Count; i++)
            {
                var poi = pointsOfInterest[i];
                if (poi.Data == poiData)
                {
                    poi.Show();
                }
            }
        }

        public void HideAllPoi()
        {
            for (int i = 0; i < pointsOfInterest.Count; i++)
            {
                HidePoi(pointsOfInterest[i].Data);
            }
        }


        public void HidePoi(PointOfInterestData poiData)
        {
            for (int i = 0; i < pointsOfInterest.Count; i++)
            {
                var poi = pointsOfInterest[i];
                if (poi.Data == poiData)
                {
                    poi.Hide();
                }
            }
        }

        /// <summary>
        /// The subtypes are tested in order, so only the first match is shown. The tooltip is
        /// cleared and PoiClicked is raised for every click, even for data of none of these
        /// subtypes.
        /// </summary>
        private void OnPoiClicked(PointOfInterest poi)
        {
            if (poi.Data is InfoPanelPOIData)
            {
                ShowInfoPanel(poi.Data as InfoPanelPOIData, poi.Container.position);
            }
            else if (poi.Data is MonoImagePOIData)
            {
                var monoImagePoiData = poi.Data as MonoImagePOIData;
                skydomeImage.ShowImage(poi.Container, monoImagePoiData.Image);
            }
            else if (poi.Data is StereoImagePOIData)
            {
                var stereoImagePoiData = poi.Data as StereoImagePOIData;
                skydomeImage.ShowImage(poi.Container, stereoImagePoiData.LeftImage, stereoImagePoiData.RightImage);
            }

            tooltip.SetText(String.Empty);
            FunctionUtil.SafeInvoke(PoiClicked, poi.Data);
        }

        private void ShowInfoPanel(InfoPanelPOIData infoPanelData, Vector3 position)
        {
            infoPanel.SetPosition(position);
            // The rotation looks along the direction from the world origin to the panel.
            Quaternion infoToView = Quaternion.LookRotation(infoPanel.transform.position.normalized);
            infoPanel.Show(infoToView, infoPanelData.PanelData, null);
        }

        public void HideInfoPanel()
        {
            infoPanel.Hide();
        }

        public void HideImage()
        {
            skydomeImage.HideImage();
        }

        [UsedImplicitly]
        private void Awake()
        {
            // The current palette must be set before AddPoi runs, since SetPoiIcon reads it for
            // every new object.
            SetDefaultPalette();
        }

        /// <summary>
        /// All poi will be refreshed with the new palette.
        /// </summary>
        private void SetPaletteType(PoiPaletteType paletteType)
        {
            currentPaletteType = paletteType;
            RefreshAllPoi();
        }

        private void SetDefaultPalette()
        {
            SetPaletteType(defaultPaletteType);
        }

        private Sprite GetIcon(PoiType type)
        {
            // GetPalette throws when no palette of the current type exists; the exception leaves
            // AddPoi after the object is already in the list.
            var palette = palettes.GetPalette(currentPaletteType);
            return palette.GetIconSprite(type);
        }

        private void RefreshAllPoi()
        {
            for (int i = 0; i < pointsOfInterest.Count; i++)
            {
                SetPoiIcon(pointsOfInterest[i]);
            }
        }

        private void SetPoiIcon(PointOfInterest poi)
        {
            var icon = GetIcon(poi.Data.Type);
            poi.SetIcon(icon);
        }
    }
}
