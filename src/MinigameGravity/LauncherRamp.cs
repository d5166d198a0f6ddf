/*
 * Tilts the launcher ramp about its local x axis so it follows the head's pitch, clamped to lie
 * between 0 and minus angleLimit. Each UpdatePiece call eases toward that target while the
 * launcher is usable, or usability is ignored, and the info panel is hidden. When the launcher is
 * unusable, it eases back to the rotation captured in Awake.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherRamp : LauncherPiece
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private GenericInformationPanel infoPanel;

        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        [SerializeField]
        private CardboardHead head;

        [SerializeField]
        private float angleLimit = 60;

        [SerializeField]
        private float moveSpeed = 5;

        [SerializeField]
        private float unuseableMoveSpeed = 0.75f;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform spawnTransform;

        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Transform releaseTransform;

        [SerializeField]
        private bool ignoreLauncherUsability;

        /// <summary>
        /// Rest pose used while the launcher is unusable.
        /// </summary>
        private Quaternion initialRotation;

        private void Awake()
        {
            initialRotation = transform.localRotation;
        }

        public override void UpdatePiece(Launcher launcher)
        {
            if (launcher.IsLauncherUseable || ignoreLauncherUsability)
            {
                if (!infoPanel.IsShown)
                {
                    FindTargetRotation();
                    // t is deltaTime times moveSpeed, so at 60 fps with speed 5 each frame closes
                    // about 8% of the remaining gap.
                    Quaternion newRotation = Quaternion.Lerp(transform.localRotation, FindTargetRotation(), Time.deltaTime*moveSpeed);
                    transform.localRotation = newRotation;
                }
            }
            else
            {
                Quaternion newRotation = Quaternion.Lerp(transform.localRotation, initialRotation, Time.deltaTime*unuseableMoveSpeed);
                transform.localRotation = newRotation;
            }
        }

        /// <summary>
        /// Writes the clamped pitch into the transform so it composes the quaternion, reads the
        /// result back, then restores the saved world rotation so the ramp itself does not jump.
        /// </summary>
        private Quaternion FindTargetRotation()
        {
            Quaternion initalRotation = transform.rotation;

            float angle = head.transform.localEulerAngles.x;
            angle = EulerAngle.NormalizeAngle(angle);
            // Only non-positive pitch is kept: with angleLimit 60, a pitch of 20 becomes 0 and a
            // pitch of -75 becomes -60.
            if (angle > 0)
                angle = 0;
            if (angle < -angleLimit)
                angle = -angleLimit;

            Vector3 localRotation = transform.localEulerAngles;
            localRotation.x = angle;
            transform.localRotation = Quaternion.Euler(localRotation);
            Quaternion targetRotation = transform.localRotation;

            transform.rotation = initalRotation;
            return targetRotation;
        }
    }
}
