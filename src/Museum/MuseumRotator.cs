/*
 * Stores its transform's position and rotation in Awake and restores both each time examination
 * activates it, which undoes any movement made since.
 */
using UnityEngine;

namespace Museum
{
    public class MuseumRotator : ModelExaminationObject
    {
        Vector3 startPosition;
        Quaternion startRotation;

        public override void Activate(ExaminableModel model)
        {
            ResetRotation();
        }

        public override void Deactivate()
        {
        }

        void ResetRotation()
        {
            transform.position = startPosition;
            transform.rotation = startRotation;
        }

        void Awake()
        {
            startPosition = transform.position;
            startRotation = transform.rotation;
        }
    }
}
