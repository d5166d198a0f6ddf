/*
 * Extends ScreenManager so that changing a screen's input state also reaches Unity UI: after the
 * base call, the screen's raycasters are switched to match, then its enabled Selectables are
 * cycled off and on.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace BelmeZa
{
    public class UnityScreenManager : ScreenManager
    {
        protected override void OnScreenFinishedLoading(ScreenInfos aScreen)
        {
            base.OnScreenFinishedLoading(aScreen);
        }

        protected override void ChangeScreenInput(ScreenInfos aScreen, bool aAllowInput)
        {
            base.ChangeScreenInput(aScreen, aAllowInput);

            foreach (var lBaseRaycaster in aScreen.m_UIScreen.BaseRaycastersRefresh)
            {
                lBaseRaycaster.enabled = aAllowInput;
            }

			// disable/enable (fix UI état résiduel touch gnagnan)
			var lSelectables = aScreen.m_UIScreen.GetComponentsInChildren<UnityEngine.UI.Selectable>();
			// Filtering on enabled keeps already-disabled selectables from being turned on by the
			// toggle.
			foreach (var lSelectable in lSelectables.Where(selectable => selectable.enabled))
			{
				lSelectable.enabled = false;
				lSelectable.enabled = true;
			}
        }
    }
}
