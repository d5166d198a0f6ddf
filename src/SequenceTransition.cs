using System;
using BelmeZa;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// SequenceTransition in Gravity Minigame
/// </summary>
public class SequenceTransition : UnityBehaviour {
   /// <summary>
   /// Fade Out Finished event
   /// </summary>
   public event Action<ModeState> FadeOutFinished;

   /// <summary>
   /// Fade In Finished event
   /// </summary>
   public event Action<ModeState> FadeInFinished;

   /// <summary>
   /// How fast to fade the transition
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private float m_FadeSpeed;
   /// <summary>
   /// Image that fades for transition
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private RawImage m_Image;

   /// <summary>
   /// Current opacity
   /// </summary>
   private float m_Alpha;

   /// <summary>
   /// 1 = faded in, -1 = faded out
   /// </summary>
   private int m_FadeDir = 1;

   /// <summary>
   /// perfom a transition
   /// </summary>
   public void Transition() {
      // Starts fading toward opaque.
      m_FadeDir = 1;
   }

   /// <summary>
   /// called every frame to update animation
   /// </summary>
   public void UpdateTransition(ModeState aModeState) {
      // Other modes freeze the fade where it is.
      if (aModeState == ModeState.ENTRANCE || aModeState == ModeState.MOVIE_PLAYING || aModeState == ModeState.NONE) {
         m_Alpha += (m_FadeDir)*m_FadeSpeed*Time.deltaTime;
         m_Alpha = Mathf.Clamp01(m_Alpha);

         Color c = new Color(0, 0, 0, m_Alpha);
         m_Image.color = c;

         // On reaching full black it reverses, so each Transition gives one fade out then fade in.
         if (c.a >= 1) {
            m_FadeDir = -1;
            FunctionUtil.SafeInvoke(FadeOutFinished, aModeState);
         }

         // FadeInFinished is raised on every frame the image stays fully clear in these modes.
         if (c.a <= 0) {
            FunctionUtil.SafeInvoke(FadeInFinished, aModeState);
         }
      }
   }
}
