/*
 * Scene state for choosing a model to examine. Activating it shows the object, returns it to the
 * world origin, places the viewer at a start point facing a set direction, enables every
 * registered selection object, switches the floor plate to standing with this state's template,
 * and then opens the menu. Deactivating closes the menu first, parks the object far from the
 * origin, disables the selection objects and hides the object.
 */
using Plate;
using UnityEngine;

namespace Museum
{
    public class ModelSelection : MuseumSceneState
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        SelectionMenu selectionMenu;

        [SerializeField, SerializationOptions(RequireNotNull = true, AutoInject = true)]
        PlateAdapter plateAdapter;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Transform viewDirection;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Template template;

        [SerializeField, SerializationOptions(RequireNotNull = true)]
        Transform ViewerStartPosition;

        public override void ActivateState(MuseumViewer museumViewer, Optional<MuseumSceneState> lastState)
        {
            base.ActivateState(museumViewer, lastState);

            gameObject.SetActive(true);
            // Passing false brings the object back to the origin; the flag means "move away", not
            // "active".
            MoveObjectsFarAway(false);
            PositionViewer(museumViewer);
            SetRelatedObjectState(true);
            SetupPlate();
            selectionMenu.Activate();
        }

        public override void DeactivateState()
        {
            base.DeactivateState();

            selectionMenu.Deactivate();

            MoveObjectsFarAway(true);
            SetRelatedObjectState(false);
            gameObject.SetActive(false);
        }

        void PositionViewer(MuseumViewer museumViewer)
        {
            museumViewer.MoveTo(ViewerStartPosition.position);
            museumViewer.LookAt(viewDirection);
        }

        void SetRelatedObjectState(bool state)
        {
            // Reaches every ModelSelectionObject instance, so all menu items become selectable or
            // unselectable together.
            StaticInstances<ModelSelectionObject>.ForEachInstance(x => { x.SetState(state); });
        }

        void MoveObjectsFarAway(bool state)
        {
            // True parks the object at 50000 on each axis, and false puts it back at Vector3.zero.
            if (!state)
            {
                gameObject.transform.position = Vector3.zero;
            }
            else
            {
                gameObject.transform.position = new Vector3(50000, 50000, 50000);
            }
        }

        void SetupPlate()
        {
            SetupPlateAppearance();
        }

        void SetupPlateAppearance()
        {
            plateAdapter.ChangeFloorPlateType(FloorPlateType.StandingPlate);
            plateAdapter.Template = template;
        }

        /// <summary>
        /// Selection needs no per-frame work, so this override leaves the base hook empty.
        /// </summary>
        public override void UpdateSelectedState(MuseumViewer museumViewer)
        {
        }
    }
}
