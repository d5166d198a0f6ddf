/*
 * Runs the scene's state machine over SkydomeSceneState components. Start deactivates every state,
 * enters the start state, then calls OnSceneStart on each state. LateUpdate drives the current
 * state every frame. A change is either immediate through ChangeState, as
 * LocationSelectHelpViewpoint uses, or covered by a fade through ChangeStateFadeToBlack, which
 * ignores new requests while one is pending.
 */
using System;
using System.Collections.Generic;
using BelmeZa;
using Skydome;
using UnityEngine;

namespace Skydome {
   public class Skydome : UnityBehaviour {
      [SerializationOptions(RequireNotNull = true, FindAll = true)]
      [SerializeField]
      private List<SkydomeSceneState> states;
      [SerializationOptions(RequireNotNull = true)]
      [SerializeField]
      private SkydomeSceneState startState;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private SkydomeViewer skydomeViewer;
      [SerializeField]
      [SerializationOptions(AutoInject = true, RequireNotNull = true)]
      private Fading.PlaneFader fader;
      [SerializeField]
      [SerializationOptions(RequireNotNull = true, AutoInject = true)]
      private CelestialSphere celestialSphere;
      
      private Optional<SkydomeSceneState> state;
      /// <summary>
      /// Holds the target of a pending faded change. It has a value only until the fader runs the
      /// pre-fade action.
      /// </summary>
      private Optional<SkydomeSceneState> currentTransition;

      void Awake() {
         // The sphere is initialized in Awake, before any state change made in Start.
         celestialSphere.Initialize();
      }
      
      void Start() {
         DeactivateAllStates();
         ChangeState(startState);
         StartStates();
      }

      private void DeactivateAllStates() {
         for (int i = 0; i < states.Count; i++) {
            var skydomeSceneState = states[i];
            skydomeSceneState.DeactivateState(skydomeViewer);
         }
      }

      /// <summary>
      /// The old state is deactivated before the new one initializes. Passing the current state
      /// again deactivates and re-initializes it. With isInstant false, the state becomes current
      /// and receives updates, but this method does not activate it.
      /// </summary>
      public void ChangeState(SkydomeSceneState newState, bool isInstant = true) {
         if (state.HasValue) {
            state.Value.DeactivateState(skydomeViewer);
         }

         state = new Optional<SkydomeSceneState>(newState);
         state.Value.InitializeState();
         if (isInstant) {
            newState.ActivateState(skydomeViewer);
         }
      }

      public void ChangeStateFadeToBlack(SkydomeSceneState newState) {
         if (IsInStateTransition()) {
            return;
         }

         currentTransition = new Optional<SkydomeSceneState>(newState);
         Action<Fading.Fader> preFadeAction = _ => {
            currentTransition = default(Optional<SkydomeSceneState>);
            // The default isInstant activates the new state while the screen is black.
            ChangeState(newState);
         };
         
         fader.FadeInThenFadeOut(FadeValues.Instance.FadeToBlackTime, null, preFadeAction);
      }

      public bool IsInStateTransition() {
         return currentTransition.HasValue;
      }

      void LateUpdate() {
         if (state.HasValue) {
            state.Value.UpdateSelectedState(skydomeViewer);
         }
      }

      void StartStates() {
         for (int i = 0; i < states.Count; i++) {
            states[i].OnSceneStart();
         }
      }

      protected override void OnDestroy() {
         // Stops the location service along with the scene.
         LocationManager.Instance.StopService();
         base.OnDestroy();
      }
   }
}
