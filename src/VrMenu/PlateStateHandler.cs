/*
 * On start, switches the plate to the standing type, enables the AR button only when camera access
 * is authorized, assigns the template, and makes the plate's exit load the menu scene.
 */
using BelmeZa;
using Plate;
using UnityEngine;

namespace VrMenu
{
	public class PlateStateHandler : UnityBehaviour
	{
		[SerializationOptions(RequireNotNull = true, AutoInject = true), SerializeField]
		private PlateAdapter plate;
		[SerializationOptions(RequireNotNull = true), SerializeField]
		private Template template;

		private void Start()
		{
			BindPlateEvents();
			plate.ChangeFloorPlateType(FloorPlateType.StandingPlate);
			// The button is configured on the template before the template is handed to the plate.
			template.EnableButton(ButtonType.GotoAr, NativeAuthorizations.GetCameraStatus() == NativeAuthorizations.AuthorizationStatus.Authorized);
			plate.Template = template;
		}

		private void BindPlateEvents()
		{
			plate.ExitPressed += OnExitPressed;
		}

		private void OnExitPressed()
		{
			ESceneMap.Value.VrLoadScene("MenuV2");
		}
	}
}
