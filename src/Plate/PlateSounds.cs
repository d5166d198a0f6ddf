/*
 * Plays UI sound effects for the plate. On Start it subscribes to the adapter's hover and press
 * events and loads its sound bank. Each sound plays by passing its UiSfxSounds enum name to
 * AudioController. The static appear and disappear methods reach the single instance through
 * AutoSingleton, so StandingPlate can call them without holding a reference.
 */
using BelmeZa;
using UnityEngine;

namespace Plate
{
	public class PlateSounds : AutoSingleton<PlateSounds>
	{
		[SerializeField, SerializationOptions(RequireNotNull = true)]
		private PlateAdapter plateAdapter;
		[SerializeField]
		private SoundBank soundbankToLoad = SoundBank.UISFX;
		[SerializeField]
		private UiSfxSounds hoverUiSfxSounds = UiSfxSounds.General_Main_UI_HoverBtn;
		[SerializeField]
		private UiSfxSounds buttonPressed = UiSfxSounds.General_Main_UI_PressBtn;
		[SerializeField]
		private UiSfxSounds showPlate = UiSfxSounds.Genereal_Main_UI_MenuOpen;
		[SerializeField]
		private UiSfxSounds hidePlate = UiSfxSounds.Genereal_Main_UI_MenuClose;

		
		// Use this for initialization
		private void Start ()
		{
			RegisterToPlate();
			SoundBankLoader.LoadSingleBank(soundbankToLoad, null);
			
		}

		private void RegisterToPlate()
		{
			plateAdapter.ButtonHovered += OnButtonHovered;
			plateAdapter.ButtonPressed += OnButtonPressed;
		}


		public static void PlayStandingPlateAppear()
		{
			AudioController.Play(AutoSingleton<PlateSounds>.GetInstance().showPlate.ToString());
		}

		public static void PlayStandingPlateDisappear()
		{
			AudioController.Play(AutoSingleton<PlateSounds>.GetInstance().hidePlate.ToString());
		}

		private void OnButtonPressed(ButtonPressedEventArguments args)
		{
			AudioController.Play(buttonPressed.ToString());
		}
		
		/// <summary>
		/// Hover events arrive only for enabled buttons, because PlateAdapter filters them.
		/// </summary>
		private void OnButtonHovered(ButtonHoverEventArguments args)
		{
			AudioController.Play(hoverUiSfxSounds.ToString());
		}
	}
}
