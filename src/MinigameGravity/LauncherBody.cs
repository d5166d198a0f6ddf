/*
 * Turns the launcher body about its local z axis so it follows where the viewer looks sideways.
 * The target is the head's yaw plus an extra head rotation, clamped to plus or minus angleLimit.
 * Each UpdatePiece call from the launcher eases the body part of the way toward that target. When
 * the launcher is unusable and usability is not ignored, it eases back to the rotation captured in
 * Awake instead. While the info panel is shown, the body does not move toward the target.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LauncherBody : LauncherPiece
    {
        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private CardboardHead head;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private ExtraHeadRotation extraHeadRotation;

        [SerializeField]
        private float angleLimit;

        [SerializeField]
        private float moveSpeed = 3;

        [SerializeField]
        private float unuseableMoveSpeed = 0.75f;

        [SerializeField]
        private bool ignoreLauncherUsability;

        [SerializeField]
        [SerializationOptions(AutoInject = true, RequireNotNull = true)]
        private GenericInformationPanel infoPanel;

        /// <summary>
        /// Local rotation captured in Awake; the body returns to it while the launcher is unusable.
        /// </summary>
        private Quaternion initalRotation;

        private void Awake()
        {
            initalRotation = transform.localRotation;
        }

        public override void UpdatePiece(Launcher launcher)
        {
            // With ignoreLauncherUsability set, the body keeps tracking the head even when the
            // launcher cannot be used.
            if (launcher.IsLauncherUseable || ignoreLauncherUsability)
            {
                if (!infoPanel.IsShown)
                {
                    Quaternion targetRotation = FindRotationTarget();
                    // t is deltaTime times moveSpeed, so at 60 fps with speed 3 the body closes 5%
                    // of the remaining gap each frame and slows as it nears the target.
                    Quaternion newRotation = Quaternion.Lerp(transform.localRotation, targetRotation, Time.deltaTime*moveSpeed);
                    transform.localRotation = newRotation;
                }
            }
            else
            {
                Quaternion newRotation = Quaternion.Lerp(transform.localRotation, initalRotation, Time.deltaTime*unuseableMoveSpeed);
                transform.localRotation = newRotation;
            }
        }

        /// <summary>
        /// Keeps the current x and y Euler angles and replaces only z. The transform is written so
        /// it builds the quaternion, read back, then restored, so this call leaves the body where
        /// it was.
        /// </summary>
        private Quaternion FindRotationTarget()
        {
            Quaternion initialRotation = transform.localRotation;

            float extra = extraHeadRotation.transform.localEulerAngles.y;
            float angle = head.transform.localEulerAngles.y + extra;
            // localEulerAngles reads 0 to 360, so the sum is normalized before the signed clamp
            // below; a combined angle of 50 with a limit of 30 ends up as 30.
            angle = EulerAngle.NormalizeAngle(angle);

            if (angle > angleLimit)
                angle = angleLimit;
            if (angle < -angleLimit)
                angle = -angleLimit;

            Vector3 localRotation = transform.localEulerAngles;
            localRotation.z = angle;
            transform.localRotation = Quaternion.Euler(localRotation);

            Quaternion targetRotation = transform.localRotation;

            transform.localRotation = initialRotation;
            return targetRotation;
        }
    }
}
