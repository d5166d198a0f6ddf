/*
 * Viewer that moves through the Cardboard surrogate and turns toward targets with an extra head
 * rotation; after each base late update it snaps its own transform to the surrogate's position.
 */
using UnityEngine;

namespace Museum
{
    public class MuseumViewer : Viewer
    {
        [SerializeField, SerializationOptions(RequireNotNull = true)]
        ExtraHeadRotation extraHeadRotation;

        public bool AllowInput
        {
            get { return true; }
        }

        public void MoveTo(Vector3 position)
        {
            CardboardSurrogate.MoveCardboardTo(position);
        }

        public void LookAt(Transform target)
        {
            // The head's current position is the origin the look-at rotation is computed from.
            extraHeadRotation.MakeLookAt(target, cardboardHead.transform.position, true);
        }

        protected override void LateUpdate()
        {
            base.LateUpdate();

            transform.position = CardboardSurrogate.GetCardboardPosition();
        }
    }
}
