/*
 * Activates the injected SelectionMenu once, at Start.
 */
using BelmeZa;
using Museum;

namespace VrMenu
{
	public class VrSelectionMenu : UnityBehaviour
	{
		[UnityEngine.SerializeField, SerializationOptions(AutoInject = true, RequireNotNull = true)]
		private SelectionMenu selectionMenu;

		private void Start()
		{
			selectionMenu.Activate();
		}
	}
}
