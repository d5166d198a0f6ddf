/*
 * Computes a point on a projectile arc, and the pitch of the arc at that point, from launch angle,
 * speed, launch height and gravity. Recalculate picks the point as a fraction of the full range
 * given by DistanceTravelled, while RecalculateDistance takes a distance directly. Both use
 * HeightAt for the height and place the point at (0, height, -x), so the arc runs along negative
 * z.
 */
using BelmeZa;
using UnityEngine;

namespace MinigameGravity
{
    public struct TrajectoryCalculator
    {
        private float y0;
        private float g;

        private float distancePercent;

        private float x;
        private float v;
        private float height;
        private float theta;
        private Vector3 position;
        private float targetPitch;

        public TrajectoryCalculator(float angle, float velocity, float y0, float gravity)
        {
            // Assigning default first lets the constructor set only some fields, since a struct
            // constructor must assign all of them.
            this = default(TrajectoryCalculator);
            theta = angle;
            v = velocity;
            this.y0 = y0;
            g = gravity;
            // A new calculator starts at the far end of the range.
            Recalculate(1);
        }

        public void Recalculate(float distancePercent)
        {
            // Values outside 0..1 are clamped, so 1.5 gives the landing point.
            this.distancePercent = Mathf.Clamp01(distancePercent);
            CalculatePosition();
            CalculateHeight();
            CalculateRotation();
        }

        public void RecalculateDistance(float distance)
        {
            // Unlike Recalculate, this takes x as given with no clamp and leaves distancePercent
            // unchanged.
            x = distance;
            CalculateHeight();
            CalculateRotation();
        }

        public Vector3 Position
        {
            get { return position; }
        }

        public float TargetPitch
        {
            get { return targetPitch; }
        }

        public float Height
        {
            get { return height; }
        }

        private void CalculatePosition()
        {
            var distanceTravelled = new DistanceTravelled
            {
                g = g,
                theta = theta,
                v = v,
                y0 = y0
            };

            float maxX = distanceTravelled.CalculateDistance();
            x = maxX * distancePercent;
            CalculateHeight();
        }

        private void CalculateHeight()
        {
            var heightAtDelta = new HeightAt
            {
                g = g,
                theta = theta,
                v = v,
                x = x,
                y0 = y0
            };

            height = heightAtDelta.CalculateHeight();
            position = new Vector3(0, height, -x);
        }

        private void CalculateRotation()
        {
            // The slope comes from a point 0.1 back along the arc: if the height there is 0.1
            // lower, atan2 gives 45 degrees and targetPitch becomes -45.
            float delta = x - 0.1f;

            var heightAtDelta = new HeightAt
            {
                g = g,
                theta = theta,
                v = v,
                x = delta,
                y0 = y0
            };

            float otherHeight = heightAtDelta.CalculateHeight();
            float slope = Mathf.Atan2(height - otherHeight, x - delta);
            targetPitch = -slope * Mathf.Rad2Deg;
        }
    }
}
