/*
 * Lets a UI button set the static DemoManager flags through either a pointer click or a submit
 * event. Both run the same change, chosen by the serialized demoMode value.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Timers;
using UnityEngine.EventSystems;

public class DemoModeHandlerButton : MonoBehaviour, IPointerClickHandler, ISubmitHandler
{
	[SerializeField]
	private DesiredDemoMove demoMode;

    public void OnSubmit(BaseEventData eventData)
    {
        ChangeDemoModeState();
        Debug.Log("DemoHandlerButton OnSubmit");
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        ChangeDemoModeState();
        Debug.Log("DemoHandlerButton OnPointerClick");
    }

    private void ChangeDemoModeState()
    {
        if (demoMode == DesiredDemoMove.DisableDemoMode)
        {
            DemoManager.IsInDemo = false;
        }
        else if (demoMode == DesiredDemoMove.EnableDemoMode)
        {
            DemoManager.IsInDemo = true;
        }
        else if (demoMode == DesiredDemoMove.EnablePreviewMode)
        {
            // Only turns preview on; no branch here clears it, and disabling demo mode leaves
            // preview unchanged.
            DemoManager.IsInPreview = true;
        }
        else
        {
            // Reached for any other enum value.
            Debug.Log("Could not find adequate demo mode");
        }
    }
}
