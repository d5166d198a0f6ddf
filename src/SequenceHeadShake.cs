using BelmeZa;
using UnityEngine;

/// <summary>
/// Shaking effect applied when one misses jumps.
/// This class exposes functions required to initiate and run the head shake
/// </summary>
public class SequenceHeadShake : UnityBehaviour {
   /// <summary>How long will the shaking effect last for</summary>
   [SerializeField]
   private float duration;

   /// <summary>The time between two shake offsets</summary>
   [SerializeField]
   private float shakeInterval = 0.05f;

   /// <summary>How much of shaking will be applied</summary>
   [SerializeField]
   private float amplitude;

   /// <summary>The exponent that magnifies the shaking motion</summary>
   [SerializeField]
   private float shakeExp = 2;
   private float time;
   private Vector3 currentOffset;
   private float currentInterval;

   /// <summary>
   /// Initiate the shaking effect
   /// </summary>
   public void Shake() {
      // Restarts the decay curve at full amplitude.
      time = 0f;
      currentInterval = shakeInterval;
   }

   /// <summary>
   /// Updates the shaking effect
   /// </summary>
   public void UpdateHeadShake() {
      time += Time.deltaTime;
      // Held at duration, so after the shake ends amplitude stays at zero.
      time = Mathf.Clamp(time, 0, duration);

      currentInterval += Time.deltaTime;
      // Clamped so a long frame never carries extra time into the next interval.
      currentInterval = Mathf.Clamp(currentInterval, 0, shakeInterval);

      if (currentInterval >= shakeInterval) {
         currentInterval = 0;
         // A new random offset is picked only once per shakeInterval and held in between.
         currentOffset = Random.insideUnitSphere;

         // Follow y = (1 - x^shakeExp) * amplitude
         float amplitude = (1 - Mathf.Pow(time / duration, shakeExp)) * this.amplitude;

         // With shakeExp 2, halfway through gives (1 - 0.25) = 0.75 of the amplitude; at the end
         // it is 0.
         currentOffset *= amplitude;
      }
      // Written every call, so the last offset stays until this is called again.
      transform.localPosition = currentOffset;
   }
}
