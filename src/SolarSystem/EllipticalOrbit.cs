/*
 * Moves a celestial body along an ellipse every frame. Awake measures the body's starting distance
 * from its parent, or from the world origin if it has none, and uses that as the semi-major axis
 * of an elliptical calculator. Start places the body at a set angle. Update advances orbital time
 * and writes the computed point to the local position, mapped onto the XZ plane and scaled. The
 * calculator exists only after Awake.
 */
using UnityEngine;
using AllalorTools;

namespace SolarSystem
{
    public class EllipticalOrbit : Orbit
    {
        #region Fields

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private CelestialBody body;

        private EllipticalBodyCalculator bodyCalculator;

        private float startOrbitScale;

        #endregion

        #region Public Properties

        public CelestialBody Body
        {
            get { return this.body; }
        }

        /// <summary>
        /// Calculates the scale factor for the orbit according to the body;
        /// The bodies scale is multiplied with the orbitScale and inverse of the difference
        /// </summary>
        public override float OrbitScaleFactor
        {
            get
            {
                // Normalizes the calculator's distances back to the measured starting distance,
                // then applies the body's orbit scale and the parent's body scale. While the axis
                // still equals the start distance the first factor is 1, so a circular orbit with
                // all scales at 1 keeps its starting radius.
                float scaleFactor = 1.0f / (this.bodyCalculator.SemiMajorAxis / this.startOrbitScale);
                scaleFactor *= this.body.OrbitScale;
                
                if (this.body.Parent.HasValue == true)
                {
                    scaleFactor *= this.body.Parent.Value.BodyScale;
                }
           
                return scaleFactor;
            }
        }

        public override float BodyScale
        {
            get { return this.body.BodyScale; }
        }

        #endregion

        #region Public methods

        public override Vector2 SamplePositionAt(float degrees)
        {
            var daysElapsed = this.bodyCalculator.DaysElapsed;

            // Degrees map linearly onto the period: 90 on a 365-day period gives day 91.25, and 0
            // gives 360/0 = infinity, which yields day 0.
            var sampleDay = this.bodyCalculator.OrbitalPeriod / (360.0f / degrees);

            this.bodyCalculator.DaysElapsed = sampleDay;
            this.bodyCalculator.ComputePosition();

            // Only DaysElapsed is restored; the stored point stays at the sample until the next
            // AddTime recomputes it, which Update does every frame.
            this.bodyCalculator.DaysElapsed = daysElapsed;

            return bodyCalculator.CurrentPosition;
        }

        #endregion

        #region Private methods

        private void Awake()
        {
            if (this.body.Parent.HasValue == true)
            {
                this.startOrbitScale = Vector3.Distance(this.body.Parent.Value.transform.position, this.transform.position);
                this.startOrbitScale = Mathf.Abs(this.startOrbitScale);
            }
            else
            {
                this.startOrbitScale = Vector3.Distance(this.transform.position,Vector3.zero);
            }

            this.CreateBody();
        }

        private void Start()
        {
            this.RandomBodyRotate();
        }

        private void CreateBody()
        {
            float semiMajorAxis = this.startOrbitScale; 
            this.bodyCalculator = new EllipticalBodyCalculator(semiMajorAxis, this.body.Eccentricity);
        }

        private void RandomBodyRotate()
        {
            // A random rotation of 90 degrees places the body a quarter period along, at day 91.25
            // of 365.
            float percentage = this.body.RandomBodyRotation / 360.0f;
            float day = this.bodyCalculator.OrbitalPeriod * percentage;

            this.bodyCalculator.DaysElapsed = day;
            this.bodyCalculator.ComputePosition();
        }

        private void Update()
        {
            this.AddTime();
            this.SetComputedPosition();
        }

        private void AddTime()
        {
            // Scales a full period by the dilatation and divides by OrbitTimeDays. With dilatation
            // 1, one full revolution takes OrbitTimeDays.GetDays() of accumulated
            // Days.DeltaTime().
            float time = this.bodyCalculator.OrbitalPeriod;
            
            time *= this.body.OrbitTimeDilatation;
            time /= this.body.OrbitTimeDays.GetDays();   

            time *= Days.DeltaTime();        
   
            this.bodyCalculator.AddTime(time);
        }

        private void SetComputedPosition()
        {
            Vector2 vector = this.bodyCalculator.CurrentPosition;
            // The calculator's y becomes z, so the orbit lies in the local XZ plane.
            Vector3 newPosition = new Vector3(vector.x, 0.0f, vector.y);

            newPosition *= this.OrbitScaleFactor;
            this.transform.localPosition = newPosition;
        }

        #endregion
    }
}
