using BelmeZa;
using UnityEngine;

/// <summary>The point light class controls the flashing lights including animation
/// and the time the light animates from flashing to non flashing.
/// The light is defined by both time flashing and color.
/// m_FlashTime determines how long the light flashes while Update() is called.
/// </summary>
public class PointLight : UnityBehaviour {
   /// <summary>the time the light turns from flash color back to the normal color
   /// after the time running out</summary>
   [SerializeField]
   private float m_FlashTime = 5f;

   /// <summary>the change in instensity of the light</summary>
   [SerializeField]
   private float m_DeltaIntensity = 10f;

   /// <summary>The min intensity of the light when it is flashing</summary>
   [SerializeField]
   private float m_MinIntensity = 5f;

   /// <summary>The max intensity of the light when it is flashing</summary>
   [SerializeField]
   private float m_MaxIntensity = 8f;

   /// <summary>Color of the light when not flashing</summary>
   [SerializeField]
   private Color m_NormalColor = Color.white;

   /// <summary>Color of the light when it is flashing</summary>
   [SerializeField]
   private Color m_FlashColor = Color.red;


   /// <summary>The that the light has been flashing. This should not be changes in the inspector</summary>
   private float m_Time;

   /// <summary>The light itself</summary>
   private Light m_Light;

   /// <summary>Boolean of if this light should be flashing</summary>
   private bool m_ShouldFlash = true;

   /// <summary>Sets the direction of the fade of the light instensity.
   /// When 1, the light is increasing intensity. When -1, light is decreasing intensity</summary>
   private int m_FadeDirection = 1;

   /// <summary>
   /// Needs a Light on the same object; Update reads it every frame.
   /// </summary>
   private void Start() {
      m_Light = gameObject.GetComponent<Light>();
   }

   private void Update() {
      if (IsToFlash()) {
         // Bounces between min and max; intensity may overshoot by one frame's step before turning
         // around.
         if (m_Light.intensity >= m_MaxIntensity) {
            m_FadeDirection = -1;
         }
         else if (m_Light.intensity <= m_MinIntensity) {
            m_FadeDirection = 1;
         }

         // Changes by m_DeltaIntensity per second, 10 by default.
         m_Light.intensity += m_FadeDirection*m_DeltaIntensity*Time.deltaTime;

         // Clock on the flashing time. Can also be turned off sooner by another object calling StopFlash
         m_Time -= Time.deltaTime;

         // Stops once under one second remains, so a flash lasts about m_FlashTime minus one
         // second.
         if (m_Time < 1) {
            StopFlash();
         }
      }
   }

   /// <summary>Triggers the light to flash</summary>
   public void Flash() {
      // Calling Flash again restarts the full timer.
      m_Light.color = m_FlashColor;
      m_ShouldFlash = true;
      m_Time = m_FlashTime;
   }

   /// <returns><c>true</c> if this instance should flash, otherwise <c>false</c>.</returns>
   private bool IsToFlash() {
      return m_ShouldFlash;
   }

   /// <summary>Stops the light from flashing and returns it to the color and intensity
   /// that it had before</summary>
   private void StopFlash() {
      m_ShouldFlash = false;
      m_Light.color = m_NormalColor;
      // Intensity always returns to 8, whatever it was before the flash.
      m_Light.intensity = 8f;
   }
}
