/*
 * Moves a spawned meteor a fixed step every frame and fades its trail material toward transparency
 * while its lifetime lasts. The lifetime starts at the trail renderer's time. When it runs out,
 * the meteor removes itself from ShootingStarManager and destroys its GameObject.
 */
using BelmeZa;
using UnityEngine;

namespace Skydome
{
    public class Meteor : UnityBehaviour
    {
        private float speed;
        private float lifeTime;
        private Color trailColor;
        private TrailRenderer trailRenderer;

        readonly Vector3 direction = new Vector3(-2, -2, 0);
        readonly int[] speeds = {1, 5, 10};

        private bool IsAlive
        {
            get { return lifeTime > 0; }
        }

        public void Initialize(Vector3 position)
        {
            transform.position = new Vector3(position.x, position.y * 1.5f, position.z);
            var rnd = new System.Random();
            // The upper bound of Next is exclusive, so the index is 0, 1 or 2.
            speed = speeds[rnd.Next(0, 3)];
            lifeTime = gameObject.GetComponent<TrailRenderer>().time;
            trailRenderer = gameObject.GetComponent<TrailRenderer>();
            trailColor = gameObject.GetComponent<TrailRenderer>().material.color;
        }

        private void Update()
        {
            Move();
            if (IsAlive)
            {
                UpdateMeteor();
            }
            else
            {
                Die();
            }
        }

        private void Move()
        {
            transform.Translate(direction*speed);
        }

        private void UpdateMeteor()
        {
            lifeTime -= Time.deltaTime;
            // Each frame moves the alpha 10% of the way to zero from its current value; example:
            // 1, then 0.9, then 0.81.
            trailColor.a = Mathf.Lerp(trailRenderer.material.color.a, 0, 0.1f);
            trailRenderer.material.color = trailColor;
        }

        private void Die()
        {
            ShootingStarManager.Instance.ClearMeteor(this);
            Destroy(gameObject);
        }
    }
}
