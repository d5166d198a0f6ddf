// Stand-in for the Unity engine's event system: the current EventSystem keeps the selected object,
// runs its active input module each frame, and gathers the raycasters' hits for the pointer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of the engine's UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }
    }

    public partial class EventSystem : UIBehaviour
    {
        private GameObject m_CurrentSelected;
        private BaseInputModule m_CurrentInputModule;

        /// <summary>The first enabled EventSystem in the scene.</summary>
        public static EventSystem current
        {
            get { return Engine.FindAll(typeof(EventSystem), false).Cast<EventSystem>().FirstOrDefault(); }
        }

        public GameObject currentSelectedGameObject
        {
            get { return m_CurrentSelected; }
        }

        public BaseInputModule currentInputModule
        {
            get { return m_CurrentInputModule; }
        }

        public void SetSelectedGameObject(GameObject aSelected)
        {
            m_CurrentSelected = aSelected;
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int aPointerId)
        {
            return m_CurrentInputModule != null && m_CurrentInputModule.IsPointerOverGameObject(aPointerId);
        }

        /// <summary>Every active raycaster's hits, the frontmost first.</summary>
        public void RaycastAll(PointerEventData aEventData, List<RaycastResult> aResults)
        {
            aResults.Clear();
            foreach (BaseRaycaster lRaycaster in Engine.FindAll(typeof(BaseRaycaster), false))
            {
                lRaycaster.Raycast(aEventData, aResults);
            }
            List<RaycastResult> lSorted = aResults.OrderByDescending(r => r.depth).ThenBy(r => r.distance).ToList();
            aResults.Clear();
            aResults.AddRange(lSorted);
        }

        /// <summary>Picks the first module on this object that wants to run, and runs it.</summary>
        protected virtual void Update()
        {
            if (current != this)
            {
                return;
            }
            BaseInputModule lModule = GetComponents<BaseInputModule>()
                .FirstOrDefault(m => m.isActiveAndEnabled && m.ShouldActivateModule());
            if (lModule != m_CurrentInputModule)
            {
                if (m_CurrentInputModule != null)
                {
                    m_CurrentInputModule.DeactivateModule();
                }
                m_CurrentInputModule = lModule;
                if (lModule != null)
                {
                    lModule.ActivateModule();
                }
            }
            if (m_CurrentInputModule != null)
            {
                m_CurrentInputModule.Process();
            }
        }
    }

    /// <summary>Finds what a pointer is over, for the event system.</summary>
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }

        public abstract void Raycast(PointerEventData aEventData, List<RaycastResult> aResults);
    }
}
