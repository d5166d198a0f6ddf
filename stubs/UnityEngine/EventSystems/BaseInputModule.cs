// Stand-in for the Unity engine's BaseInputModule: the base of an input module (such as a gaze
// pointer) that the EventSystem on the same object runs each frame.
namespace UnityEngine.EventSystems
{
    public abstract partial class BaseInputModule : UIBehaviour
    {
        protected EventSystem eventSystem
        {
            get { return GetComponent<EventSystem>(); }
        }

        /// <summary>Reads the input and sends the events; called by the EventSystem each frame.</summary>
        public abstract void Process();

        public virtual bool ShouldActivateModule()
        {
            return isActiveAndEnabled;
        }

        public virtual void ActivateModule()
        {
        }

        public virtual void DeactivateModule()
        {
        }

        public virtual bool IsPointerOverGameObject(int aPointerId)
        {
            return false;
        }
    }
}
