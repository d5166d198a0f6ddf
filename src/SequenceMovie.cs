/*
 * Stops the sequence movie when the Cardboard trigger fires while the minigame is in MOVIE_PLAYING
 * or IDLE mode.
 */
using BelmeZa;
using UnityEngine;

/// <summary>Sequence movie player</summary>
public class SequenceMovie : UnityBehaviour {
   /// <summary>
   /// Not required; LateUpdate checks it before reading it.
   /// </summary>
   [SerializationOptions(RequireNotNull = false)]
   [SerializeField]
   private MoviePlayer m_MoviePlayer;

   private void Start() {
   }

   public MoviePlayer MoviePlayer {
      get { return m_MoviePlayer; }
      set { m_MoviePlayer = value; }
   }

   public void LateUpdate() {
      if (MonoSingleton<MinigameSequence>.Instance.CurrentState.ModeState == ModeState.MOVIE_PLAYING ||
          MonoSingleton<MinigameSequence>.Instance.CurrentState.ModeState == ModeState.IDLE) {
         // A videoFrame above zero keeps a trigger from stopping a movie before it has shown a
         // frame.
         if (this.MoviePlayer != null && this.MoviePlayer.videoFrame > 0 && Cardboard.SDK.Triggered) {
            m_MoviePlayer.play = false;
         }
      }
   }
}
