// Stand-in for the Vuforia SDK's trackables (image, marker, cylinder, multi and object targets):
// nothing is seen; a trackable reports the tracking status the start program or a test feeds it,
// to a handler also when it registers.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public abstract class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            UNKNOWN,
            UNDEFINED,
            DETECTED,
            TRACKED,
            EXTENDED_TRACKED
        }

        [SerializeField]
        private string m_TrackableName = "";

        private readonly List<ITrackableEventHandler> m_Handlers = new List<ITrackableEventHandler>();

        public string TrackableName
        {
            get { return m_TrackableName; }
        }

        public Status CurrentStatus { get; private set; } = Status.NOT_FOUND;

        public void RegisterTrackableEventHandler(ITrackableEventHandler aHandler)
        {
            if (!m_Handlers.Contains(aHandler))
            {
                m_Handlers.Add(aHandler);
                aHandler.OnTrackableStateChanged(CurrentStatus, CurrentStatus);
            }
        }

        /// <summary>The tracker reports aStatus for this target; a change is passed to every registered handler.</summary>
        public void FeedStatus(Status aStatus)
        {
            Status lPrevious = CurrentStatus;
            if (lPrevious == aStatus)
            {
                return;
            }
            CurrentStatus = aStatus;
            foreach (ITrackableEventHandler lHandler in m_Handlers.ToArray())
            {
                lHandler.OnTrackableStateChanged(lPrevious, aStatus);
            }
        }
    }

    public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class MarkerAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour
    {
    }

    public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour
    {
    }
}
