/*
 * Computes the Keplerian position of a body on an ellipse with its focus at the origin. Setting
 * the semi-major axis derives the period in days. AddTime advances and wraps the elapsed days and
 * then recomputes the position. ComputePosition turns elapsed days into the mean anomaly, solves
 * Kepler's equation for the eccentric anomaly, converts that to the true anomaly and then to a 2D
 * point. CurrentPosition returns the last computed point, so setting DaysElapsed directly changes
 * nothing until ComputePosition runs.
 */
using System;
using UnityEngine;
using AllalorTools;

namespace SolarSystem
{
    public class EllipticalBodyCalculator
    {
        private float semiMajorAxis;
        private float eccentricity;
        private int orbitalPeriodDays;
        private float daysElapsed;
        private float x;
        private float y;

        public EllipticalBodyCalculator(float semiMajorAxis, float eccentricity)
        {
            this.SemiMajorAxis = semiMajorAxis;
            this.eccentricity = eccentricity;
        }

        public Vector2 CurrentPosition
        {
            get { return new Vector2(this.x, this.y); }
        }

        public int OrbitalPeriod
        {
            get { return this.orbitalPeriodDays; }
        }

        public float DaysElapsed
        {
            get { return this.daysElapsed; }
            set { this.daysElapsed = value; }
        }

        public float SemiMajorAxis
        {
            get
            {
                return this.semiMajorAxis;
            }
            set
            {
                this.semiMajorAxis = value;
                // The period follows Kepler's third law, scaled to 365 days at axis 1: axis 4
                // gives sqrt(64) × 365 = 2920 days. The cast drops any fraction.
                this.orbitalPeriodDays = (int)(Mathf.Sqrt(semiMajorAxis * semiMajorAxis * semiMajorAxis) * 365.0f);
            }
        }

        public void AddTime(float time)
        {
            this.daysElapsed += time;

            // Wraps elapsed days into one period: with period 365, 400 becomes 35 and -10 becomes
            // 355.
            if (this.daysElapsed >= 0)
            {
                this.daysElapsed = this.daysElapsed % this.orbitalPeriodDays;
            }
            else
            {
                this.daysElapsed = this.orbitalPeriodDays + this.daysElapsed % this.orbitalPeriodDays;
            }

            this.ComputePosition();
        }

        public float ComputePosition()
        {
            float trueAnomaly = this.GetTrueAnomaly();
            float currentRadius = this.CurrentRadius(trueAnomaly);

            // At true anomaly 0 the point is (0, -r), the periapsis, with r taken from the polar
            // ellipse equation a(1 − e²)/(1 + e cos ν).
            this.x = -1.0f * currentRadius * Mathf.Sin(trueAnomaly);
            this.y = -1.0f * currentRadius * Mathf.Cos(trueAnomaly);
            
            return trueAnomaly;
        }

        private float CurrentRadius(float bodyOffsetAngle)
        {
            return this.SemiMajorAxis * (1.0f - this.eccentricity * this.eccentricity) / (1.0f + this.eccentricity * Mathf.Cos(bodyOffsetAngle));
        }

        private float GetMeanAnomaly()
        {
            // Turns the fraction of the period into an angle: day 91.25 of 365 gives π/2.
            return ((this.DaysElapsed % this.OrbitalPeriod) / this.OrbitalPeriod) * 2.0f * Mathf.PI;
        }

        #region Private

        private float GetTrueAnomaly()
        {
            // get mean anomalous
            float e = this.eccentricity;
            float M = this.GetMeanAnomaly();

            float e0, e1;

            // Runs a Newton iteration on E − e sin E = M, starting at M + e/2, and stops once a
            // step changes E by at most 1e-5.
            float e_next = M + e / 2.0f;
            float delta = 0.0f;
            do
            {
                delta = e_next;
                e_next = delta - (delta - (e * Mathf.Sin(delta)) - M) / (1.0f - e * Mathf.Cos(delta));
            }
            while (Math.Abs(e_next - delta) > 1e-5f);

            e1 = e_next;
            e0 = e1;

            // Acos returns only 0..π, so past half the period the angle is mirrored to 2π − ν to
            // put the body on the return half of the ellipse.
            float acosPhi = Mathf.Acos((Mathf.Cos(e0) - e) / (1.0f - e * Mathf.Cos(e0)));

            var x = this.OrbitalPeriod;

            var remainder = this.DaysElapsed % x;

            if (remainder > x / 2.0f)
            {
                acosPhi = 2.0f * Mathf.PI - acosPhi;
            }

            return acosPhi;
        }
        #endregion
    }
}
