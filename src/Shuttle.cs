using BelmeZa;
using UnityEngine;

/// <summary>
/// Wrapper class that manages the shuttle. The spaceship that will transport Robins
/// and Starfire.
/// </summary>
public class Shuttle : UnityBehaviour {
   /// <summary>
   /// The transition the Minigame is used. Takes care of the fade.
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private SequenceTransition m_Transition;

   /// <summary>
   /// The obstacle thingies on the left.
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private GameObject m_PadsHolder1;

   /// <summary>
   /// The obstacle thingies on the right.
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private GameObject m_PadsHolder2;

   /// <summary>
   /// The GUI canvas.
   /// </summary>
   [SerializeField]
   [SerializationOptions(RequireNotNull = true)]
   private GameObject m_Canvas;

   /// <summary>
   /// Initialisation and hook up of events handlers.
   /// </summary>
   private void Awake() {
      // Visibility switches while the screen is black, so the change is never seen.
      m_Transition.FadeOutFinished += UpdateShuttle;
      // Everything starts hidden until an ENTRANCE fade-out.
      HideShuttle();
   }

   /// <summary>
   /// This method Updates and Hides everything that belongs
   /// to the shuttle scene.
   /// </summary>
   /// <param name="aModeState">A mode state.</param>
   public void UpdateShuttle(ModeState aModeState) {
      // Other modes leave the shuttle as it is.
      switch (aModeState) {
         case ModeState.ENTRANCE:
            ShowShuttle();
            break;
         case ModeState.MOVIE_PLAYING:
            HideShuttle();
            break;
      }
   }

   /// <summary>
   /// Just, I guess you know what it does.
   /// Pun intended.
   /// </summary>
   public void HideShuttle() {
      // Deactivating this object stops its own updates; the handler still runs from the
      // transition's event.
      gameObject.SetActive(false);
      // Pads and canvas are toggled separately, so they need not be children of the shuttle.
      m_PadsHolder1.SetActive(false);
      m_PadsHolder2.SetActive(false);
      m_Canvas.SetActive(false);
   }

   /// <summary>
   /// Showing the shuttle.
   /// </summary>
   private void ShowShuttle() {
      gameObject.SetActive(true);
      m_PadsHolder1.SetActive(true);
      m_PadsHolder2.SetActive(true);
      m_Canvas.SetActive(true);
   }

   /// <summary>
   /// Cleans the <c>Awake</c> code.
   /// </summary>
   protected override void OnDestroy() {
      // Unsubscribes so the transition never calls a destroyed shuttle; the base OnDestroy is not
      // called.
      m_Transition.FadeOutFinished -= UpdateShuttle;
   }
}
