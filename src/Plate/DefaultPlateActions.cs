/*
 * Runs the built-in response for a pressed plate button: Exit resets plate visibility, Home clears
 * minigame sources and loads a menu, Mute toggles mute and refreshes the plate, GotoAr loads the
 * AR menu, and Help resets visibility before showing help. Any other type does nothing.
 */
using BelmeZa;
using Museum;
using UnityEngine;

namespace Plate
{
	public class DefaultPlateActions : UnityBehaviour
	{
		public void DoAction(PlateAdapter ui, ButtonType type)
		{
			switch (type)
			{
				case ButtonType.Exit:
					ui.ResetVisibility();
					break;
				case ButtonType.Home:
					HomeButton(ui);
					break;
				case ButtonType.Mute:
					MuteButton(ui);
					break;
				case ButtonType.GotoAr:
					ArMenu();
					break;
				case ButtonType.Help:
					ShowHelp(ui);
					break;
			}
		}

		private static void MuteButton(PlateAdapter ui)
		{
			SaveController.instance.ToggleMute();
			ui.RefreshUi();
		}

		private static void HomeButton(PlateAdapter ui)
		{
			// Both minigame sources are cleared before the scene change; in demo mode the menu is
			// loaded by name instead of by enum.
			Museum.Museum.SetMinigameSource(null);
			SolarSystem.SolarSystemViewer.SetMinigameSource(null);

			if (DemoManager.IsInDemo)
			{
				ESceneMap.Value.VrLoadScene("MenuV2");
			}
			else
			{
				ESceneMap.Value.VrLoadScene(EScene.VRMenu);
			}
		}

		private static void ArMenu()
		{
			ESceneMap.Value.VrLoadScene(EScene.ARMenu);
		}

		private static void ShowHelp(PlateAdapter ui)
		{
			ui.ResetVisibility();
			Help.ShowFirstActiveHelpSource();
		}
	}
}
