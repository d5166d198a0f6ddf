/*
 * Feeds atmospheric scattering parameters to a ground material and a sky material. Start writes
 * the values that depend only on constants: wavelength terms, scattering coefficients, phase,
 * exposure and zone intensity. LateUpdate rewrites the values that depend on radius, position and
 * light every frame. Renderer.material yields per-renderer instances, so none of this touches the
 * shared material assets, and GroundMaterial exposes that same instance.
 */
using BelmeZa;
using UnityEngine;

namespace SolarSystem
{
    public class EarthShader : UnityBehaviour
    {
        private const float hdrExposure = 0.8f;
        private const float sunBrightness = 20.0f;
        private const float rayleight = 0.0025f;
        private const float mieScattering = 0.001f;
        private const float miePhase = -0.99f;
        private const float outerScaleFactor = 1.025f;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshRenderer groundRenderer;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private MeshRenderer skyRenderer;

        [SerializeField]
        private bool useZones;

        private float scaleDepth = 0.25f;

        public Material GroundMaterial
        {
            get { return this.groundRenderer.material; }
        }

        private float totalTime;

        private Vector3 sunWaveLength = new Vector3(0.650f, 0.570f, 0.475f);

        private void Start()
        {
            this.InitMaterial(this.groundRenderer.material);
            this.InitMaterial(this.skyRenderer.material);
        }

        private void LateUpdate()
        {
            this.UpdateMaterial(this.groundRenderer.material);
            this.UpdateMaterial(this.skyRenderer.material);
        }

        /// <summary>
        /// By default the light direction points from this object toward the world origin;
        /// subclasses can override it.
        /// </summary>
        protected virtual Vector3 LightDirection()
        {
            return -this.transform.position.normalized;
        }

        private void InitMaterial(Material mat)
        {
            // Each channel gets 1/λ⁴: 0.650, 0.570 and 0.475 give about 5.60, 9.47 and 19.64, so
            // blue scatters most.
            var scaledWavelength = new Vector3(1.0f / Mathf.Pow(this.sunWaveLength.x, 4.0f),
                                               1.0f / Mathf.Pow(this.sunWaveLength.y, 4.0f),
                                               1.0f / Mathf.Pow(this.sunWaveLength.z, 4.0f));

            mat.SetVector("v3InvWavelength", scaledWavelength);
            // With these constants, fKrESun is 0.0025 × 20 = 0.05 and fKmESun is 0.001 × 20 =
            // 0.02.
            mat.SetFloat("fKrESun", rayleight * sunBrightness);
            mat.SetFloat("fKmESun", mieScattering * sunBrightness);
            mat.SetFloat("fKr4PI", rayleight * 4 * (float)Mathf.PI);
            mat.SetFloat("fKm4PI", mieScattering * 4 * (float)Mathf.PI);
            mat.SetFloat("fScaleDepth", this.scaleDepth);

            mat.SetFloat("fHdrExposure", hdrExposure);
            mat.SetFloat("g", miePhase);
            // g2 is 0.99² = 0.9801.
            mat.SetFloat("g2", miePhase * miePhase);

            // useZones is read only here, so changing it after Start has no effect.
            if (this.useZones)
            {
                mat.SetFloat("_ZoneIntensity", 1.0f);
            }
            else
            {
                mat.SetFloat("_ZoneIntensity", 0.0f);
            }
        }

        private void UpdateMaterial(Material mat)
        {
            // The planet radius is taken from the world Y scale, and the atmosphere shell is 2.5%
            // larger. For example, inner 2 gives outer 2.05, scale 1 / 0.05 = 20 and
            // fScaleOverScaleDepth 20 / 0.25 = 80.
            float innerRadius = this.transform.lossyScale.y;
            float outerRadius = outerScaleFactor * innerRadius;

            float scale = 1.0f / (outerRadius - innerRadius);

            mat.SetFloat("fOuterRadius", outerRadius);
            mat.SetFloat("fOuterRadius2", outerRadius * outerRadius);
            mat.SetFloat("fInnerRadius", innerRadius);
            mat.SetFloat("fInnerRadius2", innerRadius * innerRadius);
            mat.SetFloat("fScaleOverScaleDepth", scale / this.scaleDepth);

            mat.SetVector("v3LightPos", this.LightDirection());
            mat.SetVector("v3Translate", this.transform.position);

            mat.SetFloat("fScale", scale);
            this.totalTime += Time.deltaTime;      
            mat.SetFloat("totalTime", totalTime);
        }
    }
}
