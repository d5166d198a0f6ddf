/*
 * Runs the assembly minigame scene as a state machine over AssemblySceneState objects plus the
 * connector pairing that drives play. Start deactivates every state and wires each Connection so a
 * completed connection moves the viewer to the attached module's viewpoint and picks the next
 * connector. It then enters startState, pairs each connector with its sibling and colour, and
 * selects the first random connector. ChangeStateFadeToBlack defers a switch to the black point of
 * a fade and ignores requests while one is pending. LateUpdate drives the current state every
 * frame.
 */
using BelmeZa;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MinigameAssembly
{
	public class Assembly : UnityBehaviour
	{
		/// <summary>
		/// Each pair initialises both connectors, each pointing at the other with the shared
		/// colour.
		/// </summary>
		public List<ConnectorPair> ConnectorColorMap;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true, FindAll = true)]
		private List<Connector> connectors;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true, FindAll = true)]
		private List<Module> modules;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true, FindAll = true)]
		private List<AssemblySceneState> states;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true)]
		private AssemblySceneState startState;

		[SerializeField]
		[SerializationOptions(RequireNotNull = true, AutoInject = true)]
		private AssemblyViewer assemblyViewer;

		[SerializeField]
		[SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private Fading.PlaneFader fader;

		/// <summary>
		/// Empty until Start's first ChangeState, so LateUpdate does nothing before that.
		/// </summary>
		private Optional<AssemblySceneState> state;
		/// <summary>
		/// Holds the pending target only between a fade request and its black point.
		/// </summary>
		private Optional<AssemblySceneState> currentTransition;

		private void Start()
		{
			for (int i = 0; i < states.Count; ++i)
			{
				AssemblySceneState state = states[i];
				if (state is Connection)
				{
					(state as Connection).ConnectionCompleted += () => OnConnectionCompleted();
				}
				// Every state starts inactive; only the chosen start state is then activated.
				state.DeactivateState();
			}
			
			// Runs before the connector loop, so the start state is initialised and activated
			// before connectors know their siblings.
			ChangeState(startState);

			// Give the connectors the matching connector and connector's color assignment 
			foreach (ConnectorPair pair in ConnectorColorMap)
			{
				pair.FirstConnector.Initialize(pair.SecondConnector, pair.Color);
				pair.SecondConnector.Initialize(pair.FirstConnector, pair.Color);
			}

			SelectRandomConnector();
		}

		private void SelectRandomConnector()
		{
			// False means the root module had no connector left to select, which ends the
			// minigame.
			bool hasSelected = assemblyViewer.AttachedModule.Root.SelectRandomConnector(assemblyViewer);
			if (hasSelected == false)
			{
				Debug.Log("Minigame is done!");
			}
		}

		private void OnConnectionCompleted()
		{
			assemblyViewer.CurrentViewpoint.TransitionToViewpoint(assemblyViewer, Viewpoint.GetModuleViewpoint(assemblyViewer.AttachedModule));
			SelectRandomConnector();
		}

		public void ChangeState(AssemblySceneState newState, bool isInstant = true)
		{
			// Captured before reassignment so the new state receives its predecessor; on the first
			// call it is empty.
			var oldState = state;
			if (state.HasValue)
			{
				state.Value.DeactivateState();
			}
			state = new Optional<AssemblySceneState>(newState);
			state.Value.InitializeState(assemblyViewer, oldState);
			// When false, the new state is initialised but not activated; the fade path uses this.
			if (isInstant)
			{
				newState.ActivateState();
			}
		}

		public void ChangeStateFadeToBlack(AssemblySceneState newState)
		{
			if (IsInStateTransition() == false)
			{
				currentTransition = new Optional<AssemblySceneState>(newState);
				Action<Fading.Fader> onBlack = (unused) =>
				{
					// Cleared before switching, so IsInStateTransition is already false while the
					// new state initialises.
					currentTransition = new Optional<AssemblySceneState>();
					ChangeState(newState, false);
				};
				fader.FadeInThenFadeOut(FadeValues.Instance.FadeToBlackTime, null, onBlack);
			}
		}

		public bool IsInStateTransition()
		{
			return currentTransition.HasValue;
		}

		private void LateUpdate()
		{
			if (state.HasValue)
			{
				state.Value.UpdateSelectedState(assemblyViewer);
			}
		}

		public bool AreConnectorsMatching(Connector firstConnector, Connector secondConnector)
		{
			// Checks only the first connector's sibling; after Start the pairing is mutual, so
			// argument order does not matter.
			return firstConnector.Sibling == secondConnector;
		}

		public void EnableAllModules(List<Module> excludedModules)
		{
			List<Module> modulesList = GetFilteredModuleList(excludedModules);
			for (int i = 0; i < modulesList.Count; ++i)
			{
				modulesList[i].Enable();
			}
		}

		public void EnableAllModules()
		{
			EnableAllModules(new List<Module>());
		}

		public void DisableAllModules(List<Module> excludedModules)
		{
			List<Module> modulesList = GetFilteredModuleList(excludedModules);
			for (int i = 0; i < modulesList.Count; ++i)
			{
				modulesList[i].Disable();
			}
		}

		public void DisableAllModules()
		{
			DisableAllModules(new List<Module>());
		}
		
		/// <summary>
		/// Copies the scene's module list, leaving the field intact; the reverse loop keeps indices
		/// valid during removal, and excluded modules are simply left as they were.
		/// </summary>
		private List<Module> GetFilteredModuleList(List<Module> excludedModules)
		{
			List<Module> modulesList = new List<Module>(modules);
			for (int i = modulesList.Count - 1; i >= 0; --i)
			{
				if (excludedModules.Contains(modulesList[i]))
				{
					modulesList.RemoveAt(i);
				}
			}
			return modulesList;
		}
	}
}
