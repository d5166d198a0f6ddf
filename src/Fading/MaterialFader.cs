/*
 * Fades a plane by writing a material's _Alpha value and hiding the plane once the alpha reaches
 * zero.
 */
using UnityEngine;

namespace Fading
{
    public class MaterialFader : Fader
    {
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private GameObject fadePlane;
        private float alpha;
        public override void SetFloat(float newAlpha)
        {
            // Values at or below zero deactivate the plane and write the shader only if the value
            // changed. A run of zero calls therefore touches the material once.
            if (newAlpha <= 0)
            {
                fadePlane.gameObject.SetActive(false);
                if (newAlpha != alpha)
                {
                    fadePlane.renderer.material.SetFloat("_Alpha", newAlpha);
                }
            }
            else
            {
                fadePlane.gameObject.SetActive(true);
                fadePlane.renderer.material.SetFloat("_Alpha", newAlpha);
            }
            alpha = newAlpha;
        }

        public override float GetFloat()
        {
            return alpha;
        }
    }
}
