/*
 * Returns to the main menu, switching the device to portrait before changing screens.
 */
using BelmeZa;
using UnityEngine;

public class PlaceHolderBackButton : UnityBehaviour 
{
	public void GoToMainMenu()
	{
		DeviceManager.Instance.SetScreenToPortrait();
		ScreenManager.Instance.ChangeScreen(EScreenMap.Value[EScreen.MainMenu].m_Screen);
	}
}
