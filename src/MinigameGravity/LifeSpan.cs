/*
 * Destroys its game object once a countdown set through the static helpers drops below zero.
 */
using UnityEngine;

namespace MinigameGravity
{
    public class LifeSpan : BelmeZa.UnityBehaviour
    {
        private float lifespan;

        private void Update()
        {
            // Checked before decrementing, so a lifespan of 0 is destroyed on the second Update;
            // the first only drops it below zero.
            if (lifespan < 0)
                Destroy(gameObject);

            lifespan -= Time.deltaTime;
        }

        public static void SetLifespan(GameObject gameObject, float lifespan)
        {
            LifeSpan obj = gameObject.GetComponent<LifeSpan>();

            if (!obj)
                obj = gameObject.AddComponent<LifeSpan>();

            obj.lifespan = lifespan;
        }

        /// <summary>
        /// Leaves an existing LifeSpan untouched, so the first timer set wins, unlike SetLifespan,
        /// which overwrites.
        /// </summary>
        public static void SetLifespanOnce(GameObject gameObject, float lifespan)
        {
            if (gameObject.GetComponent<LifeSpan>() == null)
                SetLifespan(gameObject, lifespan);
        }
    }
}
