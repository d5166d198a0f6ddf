/*
 * Fades a plane in front of the camera through a shared material's _Alpha value, and hides the
 * plane at zero alpha. Each frame, after the fade step runs, the plane is moved just past the near
 * clip plane of the Cardboard theme, when one is found. Start sets the alpha to zero.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Fading
{
    public class PlaneFader : Fader
    {
        [FormerlySerializedAs("planeMaterial")]
        [SerializeField]
        [SerializationOptions(RequireNotNull = true)]
        private Material fadeMaterial;

        [SerializationOptions(RequireNotNull = true)]
        [SerializeField]
        private GameObject fadePlane;

        /// <summary>
        /// Looked up lazily, and may yield nothing, so Update checks it before use.
        /// </summary>
        private LazyFindComponent<CardboardTheme> cardboardTheme;
        private float alpha;

        public override void SetFloat(float newAlpha)
        {
            if (newAlpha <= 0)
            {
                fadePlane.gameObject.SetActive(false);
                if (newAlpha != alpha)
                {
                    fadeMaterial.SetFloat("_Alpha", newAlpha);
                }
            }
            else
            {
                fadePlane.gameObject.SetActive(true);
                fadeMaterial.SetFloat("_Alpha", newAlpha);
            }
            alpha = newAlpha;
        }
        public override float GetFloat()
        {
            return alpha;
        }

        protected override void Update()
        {
            base.Update();
            CardboardTheme theme = cardboardTheme.Component;
            if (theme)
            {
               // Offsetting by 0.05 beyond nearZ keeps the plane inside the view frustum so it is
               // not clipped.
               fadePlane.transform.localPosition = new Vector3(0, 0, theme.nearZ + 0.05f);
            }
        }

        private void Start()
        {
            // alpha is already 0 here, so this deactivates the plane without writing _Alpha.
            SetFloat(0);
        }
    }
}
