/*
 * Shakes this object's local position with random offsets that shrink over a set duration. Shake
 * starts or restarts the effect. Update then picks a new offset inside a unit sphere every
 * shakeInterval seconds, scales it by the decay factor, and stops once the elapsed time reaches
 * the duration.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public class HeadShake : UnityBehaviour
    {
        [SerializeField] private float shakeInterval = 0.05f;
        [SerializeField] private float duration;
        [SerializeField] private float amplitude;
        [SerializeField] private float shakeExp = 2f;

        private float time;
        private Vector3 currentOffset;
        private float currentInterval;
        private float actualDuration;
        private bool isShaking;

        public bool IsShaking
        {
            get { return isShaking; }
        }

        public void Shake()
        {
            Shake(duration);
        }

        public void Shake(float duration)
        {
            time = 0;
            isShaking = true;
            // Starting the interval counter full makes the first Update pick an offset at once
            // instead of waiting one interval.
            currentInterval = shakeInterval;
            actualDuration = duration;
        }

        private void Update()
        {
            if (isShaking)
            {
                time += Time.deltaTime;
                time = Mathf.Clamp(time, 0, actualDuration);

                currentInterval += Time.deltaTime;
                currentInterval = Mathf.Clamp(currentInterval, 0, shakeInterval);

                if (currentInterval >= shakeInterval)
                {
                    currentInterval = 0;
                    currentOffset = Random.insideUnitSphere;

                    // Amplitude falls from full to zero, e.g. shakeExp 2 at half time gives 0.75
                    // of the amplitude. A zero duration gives zero amplitude.
                    float factor = (1 - Mathf.Pow(actualDuration > 0 ? time/actualDuration : 1f, shakeExp))*amplitude;
                    currentOffset *= factor;
                }

                // Between picks, the same offset is reapplied every frame.
                transform.localPosition = currentOffset;

                isShaking = time < actualDuration;
            }
        }
    }
}
