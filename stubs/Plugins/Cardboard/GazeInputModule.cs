// Stand-in for the Google Cardboard SDK's GazeInputModule: the pointer is the centre of the view
// (where the head looks); the UI object the event system's raycasters find there gets pointer
// enter and exit, and the Cardboard trigger selects and clicks it (the selection goes with the gaze).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GazeInputModule : BaseInputModule
{
    private readonly List<RaycastResult> m_Results = new List<RaycastResult>();
    private PointerEventData m_Pointer;
    private GameObject m_Gazed;

    protected virtual void Awake()
    {
    }

    public override void Process()
    {
        if (m_Pointer == null)
        {
            m_Pointer = new PointerEventData(eventSystem);
        }
        m_Pointer.position = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
        eventSystem.RaycastAll(m_Pointer, m_Results);
        GameObject lGazed = m_Results.Count > 0 ? m_Results[0].gameObject : null;
        if (lGazed != m_Gazed)
        {
            Send(m_Gazed, ExecuteEvents.pointerExitHandler);
            Send(lGazed, ExecuteEvents.pointerEnterHandler);
            if (eventSystem.currentSelectedGameObject == m_Gazed)
            {
                eventSystem.SetSelectedGameObject(null);
            }
            m_Gazed = lGazed;
        }
        if (m_Gazed != null && Cardboard.SDK.Triggered)
        {
            eventSystem.SetSelectedGameObject(m_Gazed);
            Send(m_Gazed, ExecuteEvents.pointerClickHandler);
        }
    }

    public override bool IsPointerOverGameObject(int aPointerId)
    {
        return m_Gazed != null;
    }

    /// <summary>Sends the event to the nearest object up from aTarget that handles it.</summary>
    private void Send<T>(GameObject aTarget, ExecuteEvents.EventFunction<T> aFunctor) where T : IEventSystemHandler
    {
        for (Transform lCurrent = aTarget != null ? aTarget.transform : null; lCurrent != null; lCurrent = lCurrent.parent)
        {
            if (ExecuteEvents.Execute(lCurrent.gameObject, m_Pointer, aFunctor))
            {
                return;
            }
        }
    }
}
