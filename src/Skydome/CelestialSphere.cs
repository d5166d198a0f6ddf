/*
 * Builds and turns the sky. It instantiates one constellation item per data asset, connects their
 * hover events to a crosshair tooltip, hands every star to the Selector for picking, and rotates
 * the sphere for latitude and time. Initialize must run once to build everything, and Start
 * captures the starting rotation that UpdateRotation composes with. Each rotation update also
 * stores the inverse sphere rotation in the selector's KD settings, so KD picking follows the
 * turned sky.
 */
using System.Collections.Generic;
using BelmeZa;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Skydome
{
    public class CelestialSphere : UnityBehaviour
    {
        public const float RADIUS = 700f;

        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField]
        private Selector selector;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private RData constellationPrefab;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform constellationContainer;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private List<ConstellationData> constellationDataList;

        [SerializationOptions(RequireNotNull = true, AutoInject = true)]
        [SerializeField]
        private CrosshairTooltip tooltip;

        private Quaternion startRotation;

        private Quaternion initialRotation;

        private ConstellationItem currentTooltipItem;

        private List<ConstellationItem> constellations = new List<ConstellationItem>();

        public void Initialize()
        {
            this.InitSky();
        }

        private void Start()
        {
            this.initialRotation = base.transform.rotation;
        }

        private void InitSky()
        {
            // Constellations go first so that the stars they spawn through StarCatalog already
            // exist when InitializeStars reads the StarItem instances.
            this.InitializeConstellations();
            this.InitializeStars();
        }

        private void InitializeConstellations()
        {
            // First pass: create every item and let it spawn its stars, so that all stars exist
            // before any item looks stars up.
            for (int i = 0; i < this.constellationDataList.Count; i++)
            {
                GameObject gameObject = (GameObject)Object.Instantiate(this.constellationPrefab.target);
                gameObject.transform.parent = this.constellationContainer;
                ConstellationItem component = gameObject.GetComponent<ConstellationItem>();
                component.Initialize(this.constellationDataList[i]);
                this.constellations.Add(component);

                component.Hovered += this.OnConstellationItemHovered;
                component.HoverLost += this.OnConstellationItemHoverLost;
            }
            // The second pass runs only after all items exist, because a segment or art anchor may
            // refer to a star that a different constellation spawned.
            for (int j = 0; j < this.constellations.Count; j++)
            {
                this.constellations[j].InitializeSegments();
                this.constellations[j].InitializeArt();
                this.constellations[j].InitializeVisibility();
            }
        }

        private void OnConstellationItemHovered(ConstellationEventArguments arguments)
        {
            this.currentTooltipItem = arguments.Item;
            this.tooltip.SetText(arguments.Data.Name.LocalizedString);
        }

        private void OnConstellationItemHoverLost(ConstellationEventArguments arguments)
        {
            // The tooltip is cleared only if the item losing hover is the one currently shown, so
            // a late hover-lost from a previous constellation cannot erase a newer one's name.
            if (this.currentTooltipItem == arguments.Item)
            {
                this.tooltip.SetText(string.Empty);
            }
        }

        private void InitializeStars()
        {
            List<Selectable> list = new List<Selectable>();
            for (int i = 0; i < StaticInstances<StarItem>.List.Count; i++)
            {
                list.Add(StaticInstances<StarItem>.List[i]);
            }

            // AddSelectables rebuilds the selector's algorithms, so the KD tree now includes these
            // stars.
            this.selector.AddSelectables(list.GetEnumerator());
        }

        private void AddKdTreeExtraRotation(Quaternion sphereRotation)
        {
            // KDSelection multiplies the selector's rotation by this inverse, which undoes the
            // sphere's latitude and time turn (though not initialRotation) before the nearest-star
            // query.
            Quaternion extraRotation = Quaternion.Inverse(sphereRotation);
            this.selector.KdSettings.ExtraRotation = extraRotation;
        }

        private Quaternion SphereRotation(float currentTime)
        {
            // Tilts about X by 90 minus latitude: latitude 90 gives no tilt, latitude 52 gives 38
            // degrees, and the equator gives 90.
            Quaternion quaternion = Quaternion.AngleAxis(90f - MonoSingleton<LocationManager>.Instance.Latitude, Vector3.right);
            // Turns 15 degrees per 3600 units of time, wrapped at 360: currentTime 7200 gives 30
            // degrees, and 90000 gives 375 % 360 = 15.
            Quaternion quaternion2 = Quaternion.AngleAxis(currentTime / 3600f * 15f % 360f, Vector3.up);
            return quaternion * quaternion2;
        }

        public void UpdateRotation(float currentTime)
        {
            Quaternion quaternion = this.SphereRotation(currentTime);

            // The turn is composed after initialRotation, so the sky rotates relative to its
            // placed orientation; Start must already have stored that value.
            base.transform.rotation = this.initialRotation * quaternion;
            this.AddKdTreeExtraRotation(quaternion);
        }
    }
}
